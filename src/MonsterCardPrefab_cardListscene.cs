/*
 * Drives one recycled card slot in a scrolling monster card list. The slot's numeric object name
 * plus ten times indexModifier picks which entry of the shared CandidateMonster list it shows.
 * SetData stores the list and prints it. CheckPosition, called as the list scrolls, moves the slot
 * ten places forward or back once it leaves the visible x range, then reprints. PrintData fills
 * the art, backgrounds, equip state and active label page, and ChangeLabel switches among four
 * info pages. Colour and grayscale textures are swapped through BroadcastMessage, and touching the
 * card broadcasts an equip request to the scene root, with a confirmation popup when another hero
 * holds the card.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UI;

public class MonsterCardPrefab_cardListscene : MonoBehaviour {

	// value represent current content certain enabled filter
	private EnabledFilter CurrentFilter;
	/// <summary>
	/// Info page currently shown, 1 to 4 (stats, attribute/MP/cooldown, skill, equipping card);
	/// ChangeLabel leaves every page hidden for any other value.
	/// </summary>
	public int currentLabel = 1;
	private bool _SellStack;
	private bool Sell_Possibility;
	private bool Upgrade_Possibility;
	/// <summary>
	/// World-space x bounds checked by CheckPosition; past the left bound the slot moves forward a
	/// group, past the right bound it moves back.
	/// </summary>
	public float leftToleranceX = -9.6f;
	public float rightToleranceX = 10f;
	/// <summary>
	/// Local x spacing per list index, so index 23 sits at 23 * 185 = 4255.
	/// </summary>
	public float cardToCardDistance = 185f;
	
	private CandidateMonster Data;
	public BoxCollider cardCollider;
	public GameObject CannotTouch;
	public UILabel CannotTouchMessage;
	public UITexture AttributeIcon;
	public GameObject grade4BorderFrame;
	public GameObject grade5BorderFrame;
	private string monsterUniqueId;

	public UI2DSprite MonsterIllust;
	public UITexture CardBG;
	public UITexture LabelBG;
	public UILabel monsterCardName;
	public GameObject status1Label;
	public GameObject status2Label;
	public GameObject skillLabel;
	public GameObject EquippedByLabel;
	
	//Page1
	public UILabel Hp;
	public UILabel Attack;
	public UILabel size;
	public GameObject[] Grade;
	
	//Page2
	public UILabel attribute;
	public UILabel SummonMP;
	public UILabel Cooldown;
	
	//Page3
	public UILabel skillName;
	public UILabel skillDetail;
	
	//Page4
	public UILabel EqdByCardsName;
	public UILabel EqdByCardsLevel;
	public GameObject[] EqdByCardsGrade;
	
	/// <summary>
	/// List entry this slot shows, recomputed as indexModifier * 10 plus the slot's object name
	/// read as an integer.
	/// </summary>
	private int currentIndex;
	/// <summary>
	/// Number of ten-entry groups this slot has been moved forward.
	/// </summary>
	private int indexModifier;
	public GameObject useTag;

	/// <summary>
	/// Set 0.15 s after PrintData by PrintedComplete; CheckPosition does nothing while it is false,
	/// so a slot is not moved again before its last print has settled.
	/// </summary>
	private bool Printed;

	void Start () {
		indexModifier = 0;
	}
	
	public void SetData(CandidateMonster data){
		Data = data;
		// An object named "3" with indexModifier 0 shows entry 3; a non-numeric name makes Convert
		// throw.
		currentIndex = indexModifier*10+Convert.ToInt32(this.gameObject.name);
		PrintData();
	}
	
	/// <summary>
	/// Reprints only when the entry at currentIndex exists and its illustration id equals
	/// changedCardId.
	/// </summary>
	public void RefreshLabel(string changedCardId){
		currentIndex = indexModifier*10+Convert.ToInt32(this.gameObject.name);
		if(Data != null && currentIndex < Data.Monster.Count){
			if(Data.Monster[currentIndex].monsterIllustId == changedCardId){
				PrintData();
			}
		}
	}
	
	/// <summary>
	/// Recycles the slot. If its world x is left of leftToleranceX and an entry ten places further
	/// on exists, the slot moves ahead ten indexes and is repositioned. If it is right of
	/// rightToleranceX, it moves back ten while indexModifier is above zero. The loop repeats until
	/// the slot is in range or cannot move, so a fast scroll can skip several groups in one call.
	/// </summary>
	public void CheckPosition(){
		if(Data == null){
			return;
		}
		if(!gameObject.activeInHierarchy){
			return;
		}
		if(!this.Printed){
			return;
		}
		// Example: slot "3" at index 3, scrolled left, with 30 entries. It moves to 13, then to 23
		// if still left of the bound, but not to 33, because 33 is not below 30.
		while(true){
			if(this.transform.position.x < leftToleranceX){
				if(currentIndex+10 < Data.Monster.Count){
					indexModifier++;
					currentIndex = indexModifier*10+Convert.ToInt32(this.gameObject.name);
					this.transform.localPosition = new Vector3(currentIndex*(cardToCardDistance), this.transform.localPosition.y, this.transform.localPosition.z);
					Printed = false;
					continue;
				}
			}
			else if(this.transform.position.x > rightToleranceX){
				if(indexModifier > 0){
					indexModifier--;
					currentIndex = indexModifier*10+Convert.ToInt32(this.gameObject.name);
					this.transform.localPosition = new Vector3(currentIndex*(cardToCardDistance), this.transform.localPosition.y, this.transform.localPosition.z);
					Printed = false;
					continue;
				}
			}
			break;
		}
		// Reprints only if the slot actually moved.
		if(!Printed){
			PrintData();
		}
	}
	
	/// <summary>
	/// Reprints the current entry without moving; skipped when the slot's base index (its name) is
	/// past the end of the list.
	/// </summary>
	public void RefreshPosition(){
		if(Data == null){
			return;
		}
		if(Data.Monster.Count <= Convert.ToInt32(this.gameObject.name)){
			return;
		}
		PrintData();
	}
	
	/// <summary>
	/// Hides all four page objects, fills the text for the new page, then shows only the matching
	/// one.
	/// </summary>
	public void ChangeLabel(int LabelPage){
		currentLabel = LabelPage;
		if(status1Label.activeInHierarchy){
			status1Label.SetActive(false);
		}
		if(status2Label.activeInHierarchy){
			status2Label.SetActive(false);
		}
		if(skillLabel.activeInHierarchy){
			skillLabel.SetActive(false);
		}
		if(EquippedByLabel.activeInHierarchy){
			EquippedByLabel.SetActive(false);
		}
		LabelPrint();
		switch(LabelPage){
		case 1:
			status1Label.SetActive(true);
			break;
		case 2:
			status2Label.SetActive(true);
			break;
		case 3:
			skillLabel.SetActive(true);
			break;
		case 4:
			EquippedByLabel.SetActive(true);
			break;
		default:
			break;
		}		
	}
	
	/// <summary>
	/// Fills only the widgets of currentLabel's page for the entry at currentIndex; Data must be
	/// set and currentIndex in range, or indexing throws.
	/// </summary>
	void LabelPrint(){
		this.GetComponent<CommonLabelColorChanger_grade>().SetLabelColor(Data.Monster[currentIndex].grade);
		switch(currentLabel){
		case 1:
			Hp.text = Data.Monster[currentIndex].hp.ToString();
			Attack.text = Data.Monster[currentIndex].attack.ToString();
			size.text = Data.Monster[currentIndex].size.ToString();
			// Grade stars: the first grade entries are turned on and the rest up to five turned
			// off, so Grade needs five elements and grade must lie in 0 to 5. Grade 3 lights 0..2
			// and clears 3..4.
			for(int i = 0; i < Data.Monster[currentIndex].grade; i++){
				Grade[i].SetActive(true);
			} 
			for(int i = Data.Monster[currentIndex].grade; i < 5; i++){
				if(Grade[i].activeInHierarchy)
					Grade[i].SetActive(false);
			} 
			break;

		case 2:
			attribute.text = Data.Monster[currentIndex].attribute.ToString();
			SummonMP.text = Data.Monster[currentIndex].mp.ToString();
			Cooldown.text = Data.Monster[currentIndex].cooldown.ToString();
			break;
			
		case 3: 
			if(Data.Monster[currentIndex].skillName == null || Data.Monster[currentIndex].skillName == string.Empty){
				skillName.text = "None";
			}
			else{
				skillName.text = Data.Monster[currentIndex].skillName;
			}
			skillDetail.text = Data.Monster[currentIndex].skillSimpleDescription;
			break;

		case 4:
			// A null equipping-card name means no card uses this monster, so the level label is
			// hidden.
			if(Data.Monster[currentIndex].userCardName == null){
				EqdByCardsName.text = "None";
				if(EqdByCardsLevel.gameObject.activeSelf){
					EqdByCardsLevel.gameObject.SetActive(false);
				}
			}
			else{
				EqdByCardsLevel.gameObject.SetActive(true);
				EqdByCardsName.text = Data.Monster[currentIndex].userCardName;
				EqdByCardsLevel.text = Data.Monster[currentIndex].userCardLevel.ToString();
				// All grade icons are cleared first because the fall-through switch below only
				// turns icons on. Grade 3 lights indexes 2, 1 and 0; values outside 1..5 leave
				// them all off.
				for(int i = 0; i < EqdByCardsGrade.Length; i++){
					EqdByCardsGrade[i].SetActive(false);
				}
				switch(Data.Monster[currentIndex].userCardGrade){
				case 5:
					EqdByCardsGrade[4].SetActive(true);
					goto case 4;
				case 4:
					EqdByCardsGrade[3].SetActive(true);
					goto case 3;
				case 3:
					EqdByCardsGrade[2].SetActive(true);
					goto case 2;
				case 2:
					EqdByCardsGrade[1].SetActive(true);
					goto case 1;
				case 1:
					EqdByCardsGrade[0].SetActive(true);
					break;	
				}
			}
			break;
		}
		
	}
	
	/// <summary>
	/// Called through Invoke from PrintData to mark the slot ready for CheckPosition.
	/// </summary>
	private void PrintedComplete(){
		Printed = true;
	}
	
	/// <summary>
	/// Repaints the whole card for currentIndex and returns unchanged when that index or the slot's
	/// base index is past the end of the list. Ends by starting the widget animation and scheduling
	/// PrintedComplete, so Printed stays false for 0.15 s.
	/// </summary>
	public void PrintData(){
		if(Data != null){
			
			if(Data.Monster.Count <= currentIndex){
				return;
			}
			if(Data.Monster.Count <= Convert.ToInt32(this.gameObject.name)){
				return;
			}
			monsterUniqueId = Data.Monster[currentIndex].monsterUniqueId;

			monsterUniqueId = Data.Monster[currentIndex].monsterUniqueId;
			// The illustration id is the key for the resource manager's rectangular monster
			// illustration sprites.
			MonsterIllust.sprite2D = Singleton<ResourceManager>.Instance.GetSprite(ResourceType.Sprite.MonsterIllustration_Rectangle, (string)Data.Monster[currentIndex].monsterIllustId);
			
			PrintAttributeIcon(Data.Monster[currentIndex].attribute);
			PrintLabelBG(Data.Monster[currentIndex].grade);
			monsterCardName.text = Data.Monster[currentIndex].monsterCardName;
			// Sell and upgrade flags are cached here; ChangeFilter and ChangeFilterLabelOnly read
			// Upgrade_Possibility, so they reflect the last printed entry.
			Sell_Possibility = Data.Monster[currentIndex].Sell_Possibility;
			Upgrade_Possibility = Data.Monster[currentIndex].Upgrade_Possibility;

			
			
			// An equipped monster gets an opaque overlay and grayscale textures; BroadcastMessage
			// also reaches this component, so its own SetGrayscale runs. Otherwise colours are
			// restored through ResetColor.
			if(Data.Monster[currentIndex].isEquipped){
				CannotTouch.SetActive(true);
				CannotTouch.GetComponent<UITexture>().color = new Color32(255, 255, 255, 255);
				BroadcastMessage("SetGrayscale");
			}
			else{				
				if(CannotTouch.activeInHierarchy)
					CannotTouch.SetActive(false);
				BroadcastMessage("ResetColor");
			}

			// The use tag marks the entry whose userCardIndex matches the card being edited;
			// currentUserCardUniqueId must parse as an integer.
			if(Convert.ToInt32(Data.currentUserCardUniqueId) == Data.Monster[currentIndex].userCardIndex){
				useTag.SetActive(true);
			}
			else{
				if(useTag.activeInHierarchy){
					useTag.SetActive(false);
				}
			}
		
			LabelPrint();

			GetComponent<WidgetEnableAnimation>().StartAnimation(false);
			Invoke("PrintedComplete", 0.15f);
		}		
	}
	
	/// <summary>
	/// Applies a list filter. It resets the overlay tint to nearly transparent white, restores
	/// colour and stores the filter. For LevelUp it then shows a touch-blocking, grayscaled overlay
	/// on cards whose last printed entry cannot be upgraded.
	/// </summary>
	public void ChangeFilter (EnabledFilter filter) {
		CannotTouch.GetComponent<UITexture>().color = new Color32(255, 255, 255, 1);
		BroadcastMessage("ResetColor");	
		// Disable everything by default.
		if (!CannotTouch)
			CannotTouch.SetActive (false);
		
		CurrentFilter = filter;
		
		switch (filter) {
		case EnabledFilter.Default:
			CannotTouch.SetActive (false);
			break;
			
		
		case EnabledFilter.LevelUp:
			CannotTouch.SetActive (false);
			CannotTouchMessage.text = "Can't upgrade this card";
			if(!Upgrade_Possibility)
			{
				CannotTouch.SetActive(true);
				CannotTouch.GetComponent<BoxCollider>().enabled = true;
				BroadcastMessage("SetGrayscale");
			}			
			break;
		}
	}
	
	/// <summary>
	/// Same filter logic, but leaves the overlay tint and message text unchanged.
	/// </summary>
	void ChangeFilterLabelOnly (EnabledFilter filter) {
		BroadcastMessage("ResetColor");	
		
		switch (filter) {
		case EnabledFilter.Default:
			CannotTouch.SetActive (false);
			break;
		
		case EnabledFilter.LevelUp:
			if(!Upgrade_Possibility)
			{
				CannotTouch.SetActive(true);
				CannotTouch.GetComponent<BoxCollider>().enabled = true;
				
				BroadcastMessage("SetGrayscale");
			}			
			break;
		}
	}
	
	/// <summary>
	/// Touch handler in equip mode. It does nothing when the monster is already on the current hero
	/// card and asks for confirmation when another hero holds it. Otherwise it broadcasts
	/// EquipMonsterCard, with the unique id from the last print, to every object under the scene
	/// root.
	/// </summary>
	public void TouchedCard_forChangeMonsterCard(){
		if(Data.Monster[currentIndex].isEquipped){
			if(Convert.ToInt32(Data.currentUserCardUniqueId) == Data.Monster[currentIndex].userCardIndex){
				return;
			}
			Singleton<PopupManager>.Instance.ShowMessage ("This monster card equipped by other hero. Do you want to release?",
			                                              PopupTitle.None,
			                                              PopupType.YesOrNo,
			                                              ConfirmChangeMonster,
			                                              null);
			
		}
		else{
			transform.root.BroadcastMessage("EquipMonsterCard", monsterUniqueId);
		}
	}

	/// <summary>
	/// Popup callback; only a yes answer sends the equip request.
	/// </summary>
	void ConfirmChangeMonster(bool yes){
		if(yes){
			transform.root.BroadcastMessage("EquipMonsterCard", monsterUniqueId);
		}
	}
	
	/// <summary>
	/// Second full print path: stores the data, sends the grade to this object's SetLabelColor
	/// handlers and starts the CardGenerate coroutine.
	/// </summary>
	public void PrintLabel(CandidateMonster data){
		Data = data;
		SendMessage("SetLabelColor", Data.Monster[currentIndex].grade);
		monsterUniqueId = Data.Monster[currentIndex].monsterUniqueId;
		StartCoroutine("CardGenerate",data);
	}
	
	/// <summary>
	/// Waits one frame, then fills all four pages at once, unlike LabelPrint, which fills only the
	/// current page.
	/// </summary>
	IEnumerator CardGenerate(){
		yield return null;
		monsterUniqueId = Data.Monster[currentIndex].monsterUniqueId;
		InvokeRepeating("PrintImages",0, 0.1f);
		monsterCardName.text = Data.Monster[currentIndex].monsterCardName;
		Upgrade_Possibility = Data.Monster[currentIndex].Upgrade_Possibility;

		//Print Page1
		Hp.text = Data.Monster[currentIndex].hp.ToString();
		Attack.text = Data.Monster[currentIndex].attack.ToString();
		size.text = Data.Monster[currentIndex].size.ToString();
		// Falls through from the grade down to 1, so grade 4 lights Grade[3] to Grade[0]; stars
		// already on are never turned off here.
		switch(Data.Monster[currentIndex].grade){
			case 5:
				Grade[4].SetActive(true);
				goto case 4;
			case 4:
				Grade[3].SetActive(true);
				goto case 3;
			case 3:
				Grade[2].SetActive(true);
				goto case 2;
			case 2:
				Grade[1].SetActive(true);
				goto case 1;
			case 1:
				Grade[0].SetActive(true);
				break;
			default:
				break;
		}
		
		//Print Page2
		attribute.text = Data.Monster[currentIndex].attribute.ToString();
		SummonMP.text = Data.Monster[currentIndex].mp.ToString();
		Cooldown.text = Data.Monster[currentIndex].cooldown.ToString();
		
		//Print Page3
		if(Data.Monster[currentIndex].skillName == null || Data.Monster[currentIndex].skillName == string.Empty){
			skillName.text = "None";
		}
		else{
			skillName.text = Data.Monster[currentIndex].skillName;
		}
		skillDetail.text = Data.Monster[currentIndex].skillDetail;
		
		//Print Page4
			EqdByCardsName.text = Data.Monster[currentIndex].userCardName;
			EqdByCardsLevel.text = Data.Monster[currentIndex].userCardLevel.ToString();
			switch(Data.Monster[currentIndex].userCardGrade){
			case 5:
				EqdByCardsGrade[4].SetActive(true);
				goto case 4;
			case 4:
				EqdByCardsGrade[3].SetActive(true);
				goto case 3;
			case 3:
				EqdByCardsGrade[2].SetActive(true);
				goto case 2;
			case 2:
				EqdByCardsGrade[1].SetActive(true);
				goto case 1;
			case 1:
				EqdByCardsGrade[0].SetActive(true);
				break;	
			default:
				break;
			}
	}
	
	/// <summary>
	/// Sets the coloured attribute icon from the MonsterCardTextureContainer on this object;
	/// attributes outside the five listed keep the previous icon.
	/// </summary>
	void PrintAttributeIcon(Type_Attribute type){
		switch(type){
		case Type_Attribute.Fire:
			AttributeIcon.mainTexture = GetComponent<MonsterCardTextureContainer>().attributeIconFire;
			break;
		case Type_Attribute.Water:
			AttributeIcon.mainTexture = GetComponent<MonsterCardTextureContainer>().attributeIconWater;
			break;
		case Type_Attribute.Wind:
			AttributeIcon.mainTexture = GetComponent<MonsterCardTextureContainer>().attributeIconWind;
			break;
		case Type_Attribute.Light:
			AttributeIcon.mainTexture = GetComponent<MonsterCardTextureContainer>().attributeIconLight;
			break;
		case Type_Attribute.Dark:
			AttributeIcon.mainTexture = GetComponent<MonsterCardTextureContainer>().attributeIconDark;
			break;				
		}
	}
	
	/// <summary>
	/// Lights the first grade stars and picks the coloured label and card backgrounds for grades 1
	/// to 5; other grades keep the old textures.
	/// </summary>
	void PrintLabelBG(int grade){
		if(grade > 0){
			for(int i =0; i<grade; i++){
				Grade[i].SetActive(true);
			}
		}
		switch(grade){
		case 1:
			LabelBG.mainTexture = GetComponent<MonsterCardTextureContainer>().labelBgGrade1;
			CardBG.mainTexture = GetComponent<MonsterCardTextureContainer>().cardGrade1;
			break;
		case 2:
			LabelBG.mainTexture = GetComponent<MonsterCardTextureContainer>().labelBgGrade2;
			CardBG.mainTexture = GetComponent<MonsterCardTextureContainer>().cardGrade2;
			break;
		case 3:
			LabelBG.mainTexture = GetComponent<MonsterCardTextureContainer>().labelBgGrade3;
			CardBG.mainTexture = GetComponent<MonsterCardTextureContainer>().cardGrade3;
			break;
		case 4:
			LabelBG.mainTexture = GetComponent<MonsterCardTextureContainer>().labelBgGrade4;
			CardBG.mainTexture = GetComponent<MonsterCardTextureContainer>().cardGrade4;
			break;
		case 5:
			LabelBG.mainTexture = GetComponent<MonsterCardTextureContainer>().labelBgGrade5;
			CardBG.mainTexture = GetComponent<MonsterCardTextureContainer>().cardGrade5;
			break;		
		}
	}
	
	/// <summary>
	/// Enables or disables the card's touch collider.
	/// </summary>
	public void colliderOnOff(bool onoff){
		if(onoff){
			this.cardCollider.enabled = true;
		}
		else{
			this.cardCollider.enabled = false;
		}
	}
	
	/// <summary>
	/// Restores the coloured icon and backgrounds; reached through BroadcastMessage("ResetColor").
	/// </summary>
	void ResetColor(){
		PrintAttributeIcon(Data.Monster[currentIndex].attribute);
		PrintLabelBG (Data.Monster[currentIndex].grade);
	}
	
	/// <summary>
	/// Counterpart of ResetColor: swaps the icon and backgrounds for the gray textures chosen per
	/// attribute and per grade below.
	/// </summary>
	void SetGrayscale(){
		switch(Data.Monster[currentIndex].attribute){
		case Type_Attribute.Fire:
			AttributeIcon.mainTexture = GetComponent<MonsterCardTextureContainer>().attributeIconFire_gray;
			break;
		case Type_Attribute.Water:
			AttributeIcon.mainTexture = GetComponent<MonsterCardTextureContainer>().attributeIconWater_gray;
			break;
		case Type_Attribute.Wind:
			AttributeIcon.mainTexture = GetComponent<MonsterCardTextureContainer>().attributeIconWind_gray;
			break;
		case Type_Attribute.Light:
			AttributeIcon.mainTexture = GetComponent<MonsterCardTextureContainer>().attributeIconLight_gray;
			break;
		case Type_Attribute.Dark:
			AttributeIcon.mainTexture = GetComponent<MonsterCardTextureContainer>().attributeIconDark_gray;
			break;				
		}
		
		switch(Data.Monster[currentIndex].grade){
		case 1:
			CardBG.mainTexture = GetComponent<MonsterCardTextureContainer>().cardGrade1_gray;
			LabelBG.mainTexture = GetComponent<MonsterCardTextureContainer>().labelBgGrade1_gray;
			break;
		case 2:
			CardBG.mainTexture = GetComponent<MonsterCardTextureContainer>().cardGrade1_gray;
			LabelBG.mainTexture = GetComponent<MonsterCardTextureContainer>().labelBgGrade1_gray;
			break;
		case 3:
			CardBG.mainTexture = GetComponent<MonsterCardTextureContainer>().cardGrade2_gray;
			LabelBG.mainTexture = GetComponent<MonsterCardTextureContainer>().labelBgGrade2_gray;
			break;
		case 4:
			CardBG.mainTexture = GetComponent<MonsterCardTextureContainer>().cardGrade3_gray;
			LabelBG.mainTexture = GetComponent<MonsterCardTextureContainer>().labelBgGrade3_gray;
			break;
		case 5:
			CardBG.mainTexture = GetComponent<MonsterCardTextureContainer>().cardGrade5_gray;
			LabelBG.mainTexture = GetComponent<MonsterCardTextureContainer>().labelBgGrade5_gray;
			break;			
		}
	}
}
