/*
 * Renders one character card and reacts to the active filter and to taps. PrintLabel stores the
 * card data and starts CardGenerate, which fills the visuals over four frames. ChangeFilter and
 * ChangeFilterLabelOnly first broadcast ResetColor to restore the colored textures. When the
 * active filter does not allow the card, they then show the CannotTouch overlay and broadcast
 * SetGrayscale; both steps read Data, so PrintLabel must have run first. Touched_Card broadcasts a
 * request to the root hierarchy according to the filter, and under Sell it toggles the card in and
 * out of the sale selection.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class CharacterCard : MonoBehaviour {

	/// <summary>
	/// Last filter given to ChangeFilter; Touched_Card and ChangeLabel act on it.
	/// </summary>
	UI.EnabledFilter CurrentFilter;
	/// <summary>
	/// True while this card is marked for sale; ChangeFilter clears it whenever the Sell filter is
	/// applied.
	/// </summary>
	bool _SellStack;
	/// <summary>
	/// Set by PrintLabel and read by SetGrayscale and ResetColor, which throw if it is still null.
	/// </summary>
	CharacterCardObject Data;
	/// <summary>
	/// Copied from the data in the first frame of CardGenerate; these flags decide which filters
	/// grey out this card.
	/// </summary>
	public bool Sell_Possibility;
	public bool Upgrade_Possibility;
	public bool Evolution_Possibility;

	public BoxCollider cardCollider;

	/// <summary>
	/// Overlay that marks the card as unavailable under a filter or, under Sell, as selected.
	/// </summary>
	public GameObject CannotTouch;

	public GameObject CannotTouchSprite;

	public string cardUniqueId;

	public UI2DSprite CharacterIllust;
	public UITexture AttributeIcon;
	public UITexture JobIcon;
	public UITexture CardBG;
	public UITexture LabelBG;
	public UILabel CardName;

	public GameObject grade4Effect;
	public GameObject grade5Effect;

//  each page to change.
	public GameObject BasicLabel;
	public GameObject MpLabel;
	public GameObject MonsterLabel;
	public GameObject RuneLabel;

	public UILabel Level;
	public UILabel Hp;
	public UILabel Attack;
	/// <summary>
	/// Star objects; PrintLabelBG turns on the first grade-count of them, so the array needs as
	/// many entries as the highest grade.
	/// </summary>
	public GameObject[] Grade;

	public UILabel Origin;
	public UILabel SummonCost;
	public UILabel BonusMP;
	public UILabel AttackRange;

	public UILabel MonsterCardName;
	public UILabel MonsterSize;
	public UILabel MonsterAttribute;
	public GameObject[] MonsterGrade;

	/// <summary>
	/// Rune slot objects; entry i shows equipped rune i, so the array must cover both MaxRuneSlot
	/// and the length of the rune list.
	/// </summary>
	public GameObject[] Rune;

	public GameObject Grade5Effect_back;
	public GameObject Grade5Effect_front;

	public GameObject leader;
	public GameObject party;
	public GameObject lockTag;
	
	public Texture cardGrade1;
	public Texture cardGrade2;
	public Texture cardGrade3;
	public Texture cardGrade4;
	public Texture cardGrade5;
	
	public Texture attributeIconFire;
	public Texture attributeIconWater;
	public Texture attributeIconWind;
	public Texture attributeIconLight;
	public Texture attributeIconDark;

	public Texture jobIcon_Assault;
	public Texture jobIcon_Blow;
	public Texture jobIcon_Bow;
	public Texture jobIcon_Gun;
	public Texture jobIcon_Cure;
	public Texture jobIcon_Magic;
	public Texture jobIcon_Slash;

	public Texture labelBgGrade1;
	public Texture labelBgGrade2;
	public Texture labelBgGrade3;
	public Texture labelBgGrade4;
	public Texture labelBgGrade5;

	public Texture cardGrade1_gray;
	public Texture cardGrade2_gray;
	public Texture cardGrade3_gray;
	public Texture cardGrade4_gray;
	public Texture cardGrade5_gray;
	
	public Texture attributeIconFire_gray;
	public Texture attributeIconWater_gray;
	public Texture attributeIconWind_gray;
	public Texture attributeIconLight_gray;
	public Texture attributeIconDark_gray;
	
	public Texture jobIcon_Assault_gray;
	public Texture jobIcon_Blow_gray;
	public Texture jobIcon_Bow_gray;
	public Texture jobIcon_Gun_gray;
	public Texture jobIcon_Cure_gray;
	public Texture jobIcon_Magic_gray;
	public Texture jobIcon_Slash_gray;

	public Texture labelBgGrade1_gray;
	public Texture labelBgGrade2_gray;
	public Texture labelBgGrade3_gray;
	public Texture labelBgGrade4_gray;
	public Texture labelBgGrade5_gray;

	/// <summary>
	/// The grade 5 effects start hidden; only PrintLabelBG with grade 5 turns them on.
	/// </summary>
	void Awake()
	{
		Grade5Effect_back.SetActive(false);
		Grade5Effect_front.SetActive(false);
	}

	/// <summary>
	/// Hides all four label pages and then shows the page for LabelPage 1 to 4; any other value
	/// leaves every page hidden. The current filter's overlay and grayscale are then applied again.
	/// </summary>
	public void ChangeLabel(int LabelPage)
	{
		BasicLabel.GetComponent<UIWidget>().alpha = 0f;
		MpLabel.GetComponent<UIWidget>().alpha = 0f;
		MonsterLabel.GetComponent<UIWidget>().alpha = 0f;
		RuneLabel.GetComponent<UIWidget>().alpha = 0f;
		switch(LabelPage)
		{
		case 1:
			BasicLabel.GetComponent<UIWidget>().alpha = 1f;
			break;
		case 2:
			MpLabel.GetComponent<UIWidget>().alpha = 1f;
			break;
		case 3:
			MonsterLabel.GetComponent<UIWidget>().alpha = 1f;
			break;
		case 4:
			RuneLabel.GetComponent<UIWidget>().alpha = 1f;
			break;
		}

		ChangeFilterLabelOnly(CurrentFilter);
	}

	/// <summary>
	/// Resets colors and overlays, then marks the card unavailable when the new filter forbids it.
	/// LevelUp checks Upgrade_Possibility, Sell checks Sell_Possibility and Evolve checks
	/// Evolution_Possibility, while Default only hides the overlay.
	/// </summary>
	public void ChangeFilter(UI.EnabledFilter filter)
	{
		CurrentFilter = filter;

		// ResetColor goes to this object and its children and restores the colored textures before
		// any greying.
		BroadcastMessage("ResetColor");

		//active object가 벌써 없어진 상태일 경우를 상정..
		if(CannotTouch.activeInHierarchy)
		{
			CannotTouch.GetComponent<UISprite>().color = new Color32(255,255,255,1); // 버튼 알파 조절
		}
		
		if(CannotTouch)
		{
			CannotTouch.SetActive(false);
		}
		
		// Hides the sale-selection mark, since a new filter starts with no card selected.
		if(CannotTouchSprite.activeInHierarchy)
		{
			CannotTouchSprite.SetActive(false);
		}
		
		switch(filter)
		{
		case UI.EnabledFilter.Default:
			CannotTouch.SetActive(false);
			break;
		case UI.EnabledFilter.LevelUp:
			if(!Upgrade_Possibility)
			{
				CannotTouch.SetActive(true);
				CannotTouch.GetComponent<BoxCollider>().enabled = true;
				BroadcastMessage("SetGrayscale");
			}
			break;
		case UI.EnabledFilter.Sell:
			_SellStack = false;
			if(!Sell_Possibility)
			{
				CannotTouch.SetActive(true);
				CannotTouch.GetComponent<BoxCollider>().enabled = true;
				BroadcastMessage("SetGrayscale");
			}
			break;
		case UI.EnabledFilter.Evolve:
			if(!Evolution_Possibility)
			{
				CannotTouch.SetActive(true);
				CannotTouch.GetComponent<BoxCollider>().enabled = true;
				BroadcastMessage("SetGrayscale");
			}
			break;
		}
	}

	/// <summary>
	/// Greys the card the same way ChangeFilter does but leaves _SellStack and CannotTouchSprite
	/// alone.
	/// </summary>
	void ChangeFilterLabelOnly(UI.EnabledFilter filter)
	{
		BroadcastMessage("ResetColor");
		
		switch(filter)
		{
		case UI.EnabledFilter.Default:
			CannotTouch.SetActive(false);
			break;
		case UI.EnabledFilter.LevelUp:
			if(!Upgrade_Possibility)
			{
				CannotTouch.SetActive(true);
				CannotTouch.GetComponent<BoxCollider>().enabled = true;
				BroadcastMessage("SetGrayscale");
			}
			break;
		case UI.EnabledFilter.Sell:
			// The sell mark stays with its overlay, so a later tap still takes the card back out.
			if(!Sell_Possibility)
			{
				CannotTouch.SetActive(true);
				CannotTouch.GetComponent<BoxCollider>().enabled = true;
				BroadcastMessage("SetGrayscale");
			}
			break;
		case UI.EnabledFilter.Evolve:
			if(!Evolution_Possibility)
			{
				CannotTouch.SetActive(true);
				CannotTouch.GetComponent<BoxCollider>().enabled = true;
				BroadcastMessage("SetGrayscale");
			}
			break;
		}
	}

	/// <summary>
	/// Plays the button sound and then acts on the last filter set. Default, LevelUp and Evolve
	/// broadcast a request carrying cardUniqueId to the whole root hierarchy; Sell toggles the
	/// selection.
	/// </summary>
	public void Touched_Card()
	{
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);

		switch(CurrentFilter)
		{
		case UI.EnabledFilter.Default:
			transform.root.BroadcastMessage(MessageID.CardManagementMsg.RequestDetailViewInfo.ToString(), cardUniqueId,SendMessageOptions.DontRequireReceiver);
			break;
		case UI.EnabledFilter.LevelUp:
			transform.root.BroadcastMessage(MessageID.CardManagementMsg.RequestUpgradeDataInfo.ToString(), cardUniqueId,SendMessageOptions.DontRequireReceiver);
			break;
		case UI.EnabledFilter.Sell:
			// Second tap: removes the mark, hides the overlay and sprite, and tells the root to
			// drop this id from the sale list.
			if(_SellStack)
			{
				_SellStack = false;
				
				CannotTouch.GetComponent<BoxCollider>().enabled = true;
				CannotTouch.SetActive(false);
				CannotTouchSprite.SetActive(false);

				transform.root.BroadcastMessage("RemoveSellArray", cardUniqueId);
			}
			else
			{
				// First tap: shows the overlay at partial alpha with its collider disabled, so the
				// overlay does not block the next tap, and tells the root to add this id.
				_SellStack = true;
				
				CannotTouch.SetActive(true);
				CannotTouch.GetComponent<BoxCollider>().enabled = false;
				CannotTouch.GetComponent<UISprite>().color = new Color32(255,255,255,123); // 버튼 알파 조절
				CannotTouchSprite.SetActive(true);
				
				transform.root.BroadcastMessage("AddSellArray", cardUniqueId);
			}
			break;
		case UI.EnabledFilter.Evolve:
			transform.root.BroadcastMessage(MessageID.CardManagementMsg.RequestEvolveDataInfo.ToString(), cardUniqueId,SendMessageOptions.DontRequireReceiver);
			
			if(!CannotTouchSprite.activeInHierarchy)
			{
				CannotTouchSprite.SetActive(false);
			}
			break;
		}
	}
	
	/// <summary>
	/// Data is kept before the fill starts so that later recoloring can read it.
	/// </summary>
	public void PrintLabel(CharacterCardObject data)
	{
		Data = data;
		StartCoroutine("CardGenerate",data);
	}

	/// <summary>
	/// Spreads the work over four frames, with a yield between groups. The first frame sets the
	/// illustration, icons, name, permissions and basic stats; the next sets origin and costs, then
	/// the equipped monster card, and the last sets rune slots and the leader, party and lock tags.
	/// Tags are only switched on here, never off.
	/// </summary>
	IEnumerator CardGenerate(CharacterCardObject data)
	{
		// cardUniqueId receives the illustration id; it names the sprite here and is the id that
		// Touched_Card sends.
		cardUniqueId = data.IllustId;
		CharacterIllust.sprite2D = Singleton<ResourceManager>.Instance.GetSprite(ResourceType.Sprite.CardIllustration_Rectangle, cardUniqueId);

		PrintAttributeIcon(data.Attribute);
		PrintJobIcon(data.Job);
		PrintLabelBG(data.Grade);

		CardName.text = data.Name;

		Sell_Possibility = data.Sell_Possibility;
		Upgrade_Possibility = data.Upgrade_Possibility;
		Evolution_Possibility = data.Evolution_Possibility;

		// Shown as current level over maximum, e.g. 5/30.
		Level.text = data.Level.ToString() + "/" + data.MaxLevel.ToString();
		Hp.text = data.HP.ToString();
		Attack.text = data.Attack.ToString();

		yield return null;

		Origin.text = data.Origin;
		SummonCost.text = data.SummonCost.ToString();
		BonusMP.text = data.BonusMP.ToString();
		AttackRange.text = data.AttackReach.ToString();

		yield return null;

		MonsterCardName.text = data.MonsterCardName_Equipped;
		MonsterSize.text = data.MonsterCardSize_Equipped.ToString();
		MonsterAttribute.text = data.MonsterCardAttribute_Equipped.ToString();
		PrintMonsterGradeStar(data.MonsterCardGrade_Equipped);

		yield return null;

		PrintRuneSlot(data.MaxRuneSlot, data.RuneId_Equipped);

		if(data._isLeader)
		{
			leader.SetActive(true);
		}
		if(data._isJoinedParty)
		{
			party.SetActive(true);
		}
		if(data._isLock)
		{
			lockTag.SetActive(true);
		}
	}

	/// <summary>
	/// Any attribute value not listed keeps the previous texture.
	/// </summary>
	void PrintAttributeIcon(Type_Attribute type)
	{
		switch(type)
		{
		case Type_Attribute.Fire:
			AttributeIcon.mainTexture = attributeIconFire;
			break;
		case Type_Attribute.Water:
			AttributeIcon.mainTexture = attributeIconWater;
			break;
		case Type_Attribute.Wind:
			AttributeIcon.mainTexture = attributeIconWind;
			break;
		case Type_Attribute.Light:
			AttributeIcon.mainTexture = attributeIconLight;
			break;
		case Type_Attribute.Dark:
			AttributeIcon.mainTexture = attributeIconDark;
			break;
		}
	}
	
	void PrintJobIcon(Type_Job type)
	{
		switch(type)
		{
		// Pierce uses the Assault texture and Impact the Blow texture; any job not listed keeps
		// the previous texture.
		case Type_Job.Pierce:
			JobIcon.mainTexture = jobIcon_Assault;
			break;
		case Type_Job.Impact:
			JobIcon.mainTexture = jobIcon_Blow;
			break;
		case Type_Job.Bow:
			JobIcon.mainTexture = jobIcon_Bow;
			break;
		case Type_Job.Healer:
			JobIcon.mainTexture = jobIcon_Cure;
			break;
		case Type_Job.Gun:
			JobIcon.mainTexture = jobIcon_Gun;
			break;
		case Type_Job.Magic:
			JobIcon.mainTexture = jobIcon_Magic;
			break;
		case Type_Job.Slash:
			JobIcon.mainTexture = jobIcon_Slash;
			break;
		}
	}
	
	/// <summary>
	/// Turns on the first grade stars and then picks colored textures. Grades 1 and 2 share the
	/// grade 1 art and yellow labels, 3 uses the grade 2 art, 4 uses the grade 3 art plus
	/// grade4Effect, and 5 uses the grade 5 art plus all three grade 5 effects. For example, grade
	/// 4 lights Grade[0] to Grade[3]. A zero or negative grade changes nothing, and nothing is
	/// switched off here.
	/// </summary>
	void PrintLabelBG(int grade)
	{
		if(grade > 0)
		{
			for(int i=0; i<grade; i++)
			{
				Grade[i].SetActive(true);
			}
		}
		
		switch(grade)
		{
		case 1:
			LabelBG.mainTexture = labelBgGrade1;
			CardBG.mainTexture = cardGrade1;
			// SendMessage needs a receiver on this object, such as CharacterCardLabelColorChanger,
			// or Unity reports an error.
			SendMessage("SetlabelColorYellow");
			break;
		case 2:
			LabelBG.mainTexture = labelBgGrade1;
			CardBG.mainTexture = cardGrade1;
			SendMessage("SetlabelColorYellow");
			break;
		case 3:
			LabelBG.mainTexture = labelBgGrade2;
			CardBG.mainTexture = cardGrade2;
			break;
		case 4:
			grade4Effect.SetActive(true);
			LabelBG.mainTexture = labelBgGrade3;
			CardBG.mainTexture = cardGrade3;
			break;
		case 5:
			grade5Effect.SetActive(true);
			LabelBG.mainTexture = labelBgGrade5;
			CardBG.mainTexture = cardGrade5;
			Grade5Effect_back.SetActive(true);
			Grade5Effect_front.SetActive(true);
			break;
		}
	}
	
	/// <summary>
	/// Uses the same star pattern as the card grade: MonsterGrade[0] through MonsterGrade[grade -
	/// 1] are turned on.
	/// </summary>
	void PrintMonsterGradeStar(int grade)
	{
		if(grade > 0)
		{
			for(int i=0; i<grade; i++)
			{
				MonsterGrade[i].SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// Shows the first slot objects, then loads a texture named by each non-zero rune id. For
	/// example, slot 3 with runes {12, 0} shows three slots and sets a texture only on Rune[0]; a
	/// zero entry keeps the slot's current texture. A null rune list throws.
	/// </summary>
	void PrintRuneSlot(int slot, List<int> rune)
	{
		if(slot > 0)
		{
			for(int i=0; i<slot; i++)
			{
				Rune[i].SetActive(true);
			}
		}

		if(rune.Count > 0)
		{
			for(int i=0; i<rune.Count; i++)
			{
				if(rune[i] != 0)
				{
					Rune[i].GetComponent<UITexture>().mainTexture = Singleton<ResourceManager>.Instance.GetTexture(ResourceType.Texture.UI_Image, rune[i].ToString());
				}
			}
		}
	}

	/// <summary>
	/// Target of the colliderOnOff broadcasts that disable card taps while cards are repositioned.
	/// </summary>
	public void colliderOnOff(bool onoff)
	{
		if(onoff)
		{
			cardCollider.enabled = true;
		}
		else
		{
			cardCollider.enabled = false;
		}
	}
	//color
	void SetGrayscale()
	{
		// Swaps the attribute icon, card and label backgrounds, and job icon for grey versions,
		// using the same grade grouping as PrintLabelBG; stars and effects stay as they are.
		switch(Data.Attribute)
		{
		case Type_Attribute.Fire:
			AttributeIcon.mainTexture = attributeIconFire_gray;
			break;
		case Type_Attribute.Water:
			AttributeIcon.mainTexture = attributeIconWater_gray;
			break;
		case Type_Attribute.Wind:
			AttributeIcon.mainTexture = attributeIconWind_gray;
			break;
		case Type_Attribute.Light:
			AttributeIcon.mainTexture = attributeIconLight_gray;
			break;
		case Type_Attribute.Dark:
			AttributeIcon.mainTexture = attributeIconDark_gray;
			break;
		}
		
		switch(Data.Grade)
		{
		case 1:
			CardBG.mainTexture = cardGrade1_gray;
			LabelBG.mainTexture = labelBgGrade1_gray;
			break;
		case 2:
			CardBG.mainTexture = cardGrade1_gray;
			LabelBG.mainTexture = labelBgGrade1_gray;
			break;
		case 3:
			CardBG.mainTexture = cardGrade2_gray;
			LabelBG.mainTexture = labelBgGrade2_gray;
			break;
		case 4:
			CardBG.mainTexture = cardGrade3_gray;
			LabelBG.mainTexture = labelBgGrade3_gray;
			break;
		case 5:
			CardBG.mainTexture = cardGrade5_gray;
			LabelBG.mainTexture = labelBgGrade5_gray;
			break;
		}
		
		switch(Data.Job)
		{
		case Type_Job.Pierce:
			JobIcon.mainTexture = jobIcon_Assault_gray;
			break;
		case Type_Job.Impact:
			JobIcon.mainTexture = jobIcon_Blow_gray;
			break;
		case Type_Job.Bow:
			JobIcon.mainTexture = jobIcon_Bow_gray;
			break;
		case Type_Job.Gun:
			JobIcon.mainTexture = jobIcon_Gun_gray;
			break;
		case Type_Job.Magic:
			JobIcon.mainTexture = jobIcon_Magic_gray;
			break;
		case Type_Job.Healer:
			JobIcon.mainTexture = jobIcon_Cure_gray;
			break;
		case Type_Job.Slash:
			JobIcon.mainTexture = jobIcon_Slash_gray;
			break;
		}
	}

	/// <summary>
	/// Restores the colored textures from Data; it is broadcast before any filter greys the card.
	/// </summary>
	void ResetColor()
	{
		PrintAttributeIcon(Data.Attribute);
		PrintJobIcon(Data.Job);
		PrintLabelBG(Data.Grade);
	}
}
