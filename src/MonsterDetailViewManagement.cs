/*
 * Fills the monster detail view from a MonsterDetailInformation and turns its buttons into
 * messages to the rest of the scene. Start moves the MonsterDetailView object under
 * MonsterManagement and broadcasts GetMonsterDetailData. The reply arrives in
 * MonsterDetailInformationIs, which stores the data and runs PrintLabel. PrintLabel sets labels,
 * textures and button states, then a short coroutine grays out or restores the upgrade and sell
 * buttons. Most handlers reach other components through BroadcastMessage or SendMessage by method
 * name, some of those names taken from MessageID enums.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MonsterDetailViewManagement : MonoBehaviour 
{
	private MonsterDetailInformation DetailViewData;
	
	public UITexture LockTag;
	public Texture lockTexture;
	public Texture unlockTexture;
	
	public GameObject CardListPanel;
	public GameObject profileViewPanel;
	
	public UITexture monsterIllust;
	public GameObject[] Grade;
	public UILabel Attribute;
	public UILabel skin;
	public UILabel summonMp;
	public UILabel coolTime;
	public UILabel multipleAttack;
	public UILabel size;
	
	public UILabel HP;
	public UILabel Attack;
	public UILabel MoveSpeed;
	public UILabel AttackRate;
	public UILabel Range;
	public UILabel Toughness;
	public UILabel VersusFire;
	public UILabel VersusWater;
	public UILabel VersusWind;
	public UILabel VersusLight;
	public UILabel VersusDark;
	public UILabel skillName;
	public UILabel skillDetail;

	
	public UITexture userCardFrame;
	public UI2DSprite userCardSquare;
	public UILabel userCardName;
	public UILabel userCardLevel;

	public GameObject AttributeGraph;
	public GameObject StatusGraph;
	public GameObject SellButton;
	public UILabel sellText;
	public GameObject UpgradeButton;
	public UILabel upgradeText;
	public Texture redButton;
	public Texture blueButton;
	public Texture grayButton;

	public UICenterOnChild InformationGrid;

	bool DataIsManipulated = false;
	
	public GameObject upgradeButton;
	public GameObject sellButton;
	
	public Texture fire;
	public Texture water;
	public Texture wind;
	public Texture _light;
	public Texture dark;
	
	public Texture grade1FrameTexture;
	public Texture grade2FrameTexture;
	public Texture grade3FrameTexture;
	public Texture grade4FrameTexture;
	public Texture grade5FrameTexture;
	
	private GameObject Root;
	private GameObject DetailViewRoot;
	private List<string> monsterId;
	void Start () {
		DetailViewRoot = GameObject.Find("MonsterDetailView");
		Root = GameObject.Find("MonsterManagement");
		// Reparenting happens before the broadcast, so when this object sits under
		// MonsterDetailView, transform.root is the MonsterManagement object and the message
		// reaches components under it.
		DetailViewRoot.transform.parent = Root.transform;
		transform.root.BroadcastMessage("GetMonsterDetailData");
	}
	
	/// <summary>
	/// Also clears DataIsManipulated, which DataManipulated sets after a lock toggle request.
	/// </summary>
	public void MonsterDetailInformationIs( MonsterDetailInformation data )
	{

		DetailViewData = data;
		PrintLabel( data );
		DataIsManipulated = false;
	
	}
	
	public void Touched_lockButton()
	{
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);

		// The toggle request goes out only when the lock state is known. The card's unique id
		// tells the receiver which card to toggle.
		if(DetailViewData.locked != null)
		{
			transform.root.BroadcastMessage(System.Enum.GetName(typeof(MessageID.CardManagementMsg),MessageID.CardManagementMsg.RequestToggleLock), DetailViewData.monsterCardUniqueId);
			DataManipulated();
		}
		

		
	}
	
	void PrintLabel( MonsterDetailInformation data )
	{
		monsterIllust.mainTexture = Singleton<ResourceManager>.Instance.GetTexture( ResourceType.Texture.MonsterIllustration, data.monsterCardIllustId );
		// locked is compared with null, true and false; when it is null, the lock icon keeps its
		// current texture.
		if( data.locked == true )
		{
			LockTag.mainTexture = lockTexture;
		
		}
		else if( data.locked ==false )
		{
			LockTag.mainTexture = unlockTexture;
		
		}
		// Activates the first grade star objects. grade must not exceed Grade.Length, and a grade
		// of zero or less activates none.
		for(int i =0; i<data.grade; i++)
			Grade[i].SetActive(true);
	
		Attribute.text = data.attribute.ToString();
		skin.text =  data.skin;
		summonMp.text = data.summonMP.ToString();
		coolTime.text = data.coolTime.ToString();
		multipleAttack.text = data.multipleAttack.ToString();
		size.text = data.sizeText;
		
		HP.text = data.hp.ToString();
		Attack.text = data.attack.ToString();
		AttackRate.text = data.attackRate.ToString();
		MoveSpeed.text = data.moveSpeed.ToString();
		Range.text = data.attackRange.ToString();
		Toughness.text = data.toughness.ToString();
		
		VersusFire.text = data.versusFire.ToString();
		VersusWater.text = data.versusWater.ToString();
		VersusWind.text = data.versusWind.ToString();
		VersusLight.text = data.versusLight.ToString();
		VersusDark.text = data.versusDark.ToString();
		
		// Skill labels are written only when a skill name exists; otherwise they keep their
		// previous text.
		if(data.skillName != null)
		{
			skillName.text = data.skillName;
			skillDetail.text = data.skillDetail;
		}
		// Only grades 1 to 5 choose a frame; any other value leaves the frame texture unchanged.
		switch(DetailViewData.userCardGrade)
		{
		case 1:
			userCardFrame.mainTexture = grade1FrameTexture;
			break;
		case 2:
			userCardFrame.mainTexture = grade2FrameTexture;
			break;
		case 3:
			userCardFrame.mainTexture = grade3FrameTexture;
			break;
		case 4:
			userCardFrame.mainTexture = grade4FrameTexture;
			break;
		case 5:
			userCardFrame.mainTexture = grade5FrameTexture;
			break;
		}
		if(DetailViewData.userCardIllustId != null)
		{
			userCardSquare.sprite2D = Singleton<ResourceManager>.Instance.GetSprite( ResourceType.Sprite.CardIllustration_Square_Small, DetailViewData.userCardIllustId );
			userCardName.text = DetailViewData.userCardName;		
			// For level 3 of max 10, this shows "Lv. 3/10".
			userCardLevel.text = "Lv. " + DetailViewData.userCardLevel.ToString() + "/"+ DetailViewData.userCardMaxLevel.ToString();
		}
		// Selling is offered only when it is allowed and no user card is linked (userCardIllustId
		// is null). Otherwise this method leaves the button alone, and Grayscale sets its final
		// state.
		if(data.Sell_Possibility == true && data.userCardIllustId == null)
		{
			SellButton.GetComponent<BoxCollider>().enabled = true;
			SellButton.GetComponent<UITexture>().mainTexture = redButton;
			sellText.color = new Color32(255,255,255,255);
		}
		if(data.Upgrade_Possibility == true)
		{
			UpgradeButton.GetComponent<BoxCollider>().enabled = true;
			UpgradeButton.GetComponent<UITexture>().mainTexture = blueButton;
			upgradeText.color = new Color32(255,255,255,255);
		}

		// Started by name, so StopCoroutine("Grayscale") could stop it.
		StartCoroutine("Grayscale");
		// Reassigned on every print; UICenterOnChild calls this each time the grid centers a
		// child.
		InformationGrid.onCenter = isCenteredObject;
		
	}
	
	IEnumerator Grayscale()
	{		
		// Waits 0.02 seconds, after PrintLabel has finished, before touching the buttons.
		yield return new WaitForSeconds(0.02f);
		
		if(DetailViewData.Upgrade_Possibility == true)
		{
			upgradeButton.BroadcastMessage("ResetColor");
			upgradeButton.GetComponent<BoxCollider>().enabled = true;
		}
		else
		{
			upgradeButton.BroadcastMessage("SetGrayscale");
			upgradeButton.GetComponent<BoxCollider>().enabled = false;
		}
		
		// Uses the same sell rule as PrintLabel so that both places agree.
		if(DetailViewData.Sell_Possibility == true && DetailViewData.userCardIllustId == null)
		{
			sellButton.BroadcastMessage("ResetColor");
			sellButton.GetComponent<BoxCollider>().enabled = true;
		}
		else
		{
			sellButton.BroadcastMessage("SetGrayscale");
			sellButton.GetComponent<BoxCollider>().enabled = false;
		}

		// Turning each button off and on again runs the OnDisable and OnEnable handlers of its
		// components.
		upgradeButton.SetActive(false);
		upgradeButton.SetActive(true);
		sellButton.SetActive(false);
		sellButton.SetActive(true);
		
	}
	
	void isCenteredObject( GameObject centeredObject )
	{
		// Pages are matched by GameObject name, and other names do nothing. The status and
		// attribute pages trigger graph broadcasts, and the graphs' own printed flags prevent a
		// redraw while they stay enabled. The indicator receives the page index as a string.
		if( centeredObject.name == "StatusWidget" )
        {
			transform.root.BroadcastMessage( "PrintStatusGraph", DetailViewData );
			BroadcastMessage( "IndicatorChange", "0" );
		}
        else if( centeredObject.name == "AttributeWidget" )
        {
			transform.root.BroadcastMessage( "PrintAttributeGraph", DetailViewData );
			BroadcastMessage( "IndicatorChange", "1" );
		}
        else if( centeredObject.name == "SkillPage" )
        {
        	BroadcastMessage( "IndicatorChange", "2" );
        }
	}
	
	public void CloseDetailView()
	{
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		// Destroying the root also destroys this component, which runs OnDisable below and so
		// requests fresh list data.
		Destroy(DetailViewRoot);
	
	}
	
	void OnDisable()
	{
		// DontRequireReceiver keeps the broadcast from raising an error when no handler exists.
		transform.root.BroadcastMessage( System.Enum.GetName( typeof(MessageID.MonsterCardManagementMsg), MessageID.MonsterCardManagementMsg.RequestMonsterListData ), SendMessageOptions.DontRequireReceiver );	
	
	}
	IEnumerator DisableThisPanel()
	{
		yield return null;
		this.gameObject.SetActive(false);
	}
	
	public void Touched_levelup()
	{
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		transform.root.BroadcastMessage( System.Enum.GetName( typeof(MessageID.MonsterCardManagementMsg), MessageID.MonsterCardManagementMsg.RequestMonsterUpgradeData ), DetailViewData.monsterCardUniqueId, SendMessageOptions.DontRequireReceiver );
	}
	
	public void Touched_monsterSell()
	{
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		// The list is stored in a field because sellPopup_setMonsterId reads it again later, so it
		// must remain this list until that call.
		monsterId = new List<string>();
		monsterId.Add(DetailViewData.monsterCardUniqueId);
		transform.root.BroadcastMessage(System.Enum.GetName(typeof(MessageID.CardManagementMsg),MessageID.CardManagementMsg.RequestCardsPrice), monsterId);
		// The price request goes out first, and the sell popup message follows 0.01 seconds later
		// through Invoke by method name.
		Invoke("sellPopup_setMonsterId",0.01f);
	}
	void sellPopup_setMonsterId()
	{
		transform.root.BroadcastMessage("SellListIs_popup", monsterId, SendMessageOptions.DontRequireReceiver);
	}
	
	public void Touched_ProfileView()
	{
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		GameObject popup = Instantiate( profileViewPanel ) as GameObject;
		
		popup.transform.parent= gameObject.transform;
		// Scale is reset after reparenting, because setting the parent keeps world scale, which
		// can change local scale.
		popup.transform.localScale = Vector3.one;
		popup.SetActive(true);
		// ProfileDataIs is handled by MonsterProfilePage, which fills the popup from this data.
		popup.SendMessage( "ProfileDataIs", DetailViewData );
	}
	
	public void DataManipulated()
	{
		DataIsManipulated = true;
	}
	public void ReportListCount()
	{
		List<string> count = new List<string>();

		count.Add(DetailViewData.monsterCardUniqueId);
		// Reports a one-item list holding only this card's unique id.
		transform.root.BroadcastMessage("SellListCountIs", count);
	}
	/// <summary>
	/// Locking always disables selling; unlocking re-enables it only when no user card is linked.
	/// </summary>
	void ChangeLockTexture(bool isLock)
	{
		
		if(isLock == true)
		{
			
			LockTag.mainTexture = lockTexture;
			Singleton<PopupManager>.Instance.ShowMessage(PopupNumber.Hero_Lock);
			SellButton.GetComponent<BoxCollider>().enabled = false;
			SellButton.GetComponent<UITexture>().mainTexture = grayButton;
			// The sell text stays white in both branches; only the collider and the button texture
			// show whether selling is possible.
			sellText.color = new Color32(255,255,255,255);
		}
		else if(isLock == false)
		{
			
			LockTag.mainTexture = unlockTexture;
			Singleton<PopupManager>.Instance.ShowMessage(PopupNumber.Hero_Unlock);
			if(DetailViewData.userCardIllustId == null)
			{
				SellButton.GetComponent<BoxCollider>().enabled = true;
				SellButton.GetComponent<UITexture>().mainTexture = redButton;
				sellText.color = new Color32(255,255,255,255);
			}
		}
	}

}
