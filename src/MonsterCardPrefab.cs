/*
 * Shows one slot of the recycled monster card list. The slot object's name is a digit, and
 * together with currentIndexModifier it picks which entry of the shared MonsterCardListData to
 * draw, so a small pool can cover a long list. SetData or RefreshPosition print the entry.
 * CheckPosition, polled by the list manager, jumps the slot ten places forward or back when it
 * scrolls past the tolerance edges, then reprints it. Label pages, filters, sell mode and the
 * touch menu arrive as messages, and per-card choices such as the sell check are written back into
 * the shared data so they survive recycling.
 */
using UnityEngine;
using System;

public class MonsterCardPrefab : MonoBehaviour
{
	MonsterCardListData Data;
	
	/// <summary>
	/// Number of ten-entry jumps this slot has made; with the numeric object name it gives
	/// currentIndex, e.g. slot "3" at modifier 2 shows entry 23.
	/// </summary>
	public int currentIndexModifier = 0;
	public int currentIndex = 0;
	/// <summary>
	/// Last filter received; ChangeLabel reapplies it after reprinting, because the reset there
	/// restores colored textures.
	/// </summary>
	private UI.EnabledFilter CurrentFilter = UI.EnabledFilter.Default;
	
	private bool _SellStack;
	/// <summary>
	/// Copied from the shown entry in PrintData so the filter methods can decide without indexing
	/// Data.
	/// </summary>
	private bool Sell_Possibility;
	private bool Upgrade_Possibility;
	
	public BoxCollider cardCollider;
	public GameObject CannotTouch;
	public UILabel CannotTouchMessage;
	
	public GameObject grade4BorderFrame;
	public UITexture AttributeIcon;
	public GameObject CannotTouchSprite;
	public GameObject cantSell;
	
	string monsterUniqueId;
	public UI2DSprite MonsterIllust;
	public UITexture CardBG;
	public UITexture LabelBG;
	public UILabel monsterCardName;
	public GameObject status1Label;
	public GameObject status2Label;
	public GameObject skillLabel;
	public GameObject EquippedByLabel;
	public UILabel Hp;
	public UILabel Attack;
	public UILabel size;
	public GameObject [] Grade;
	public UILabel attribute;
	public UILabel SummonMP;
	public UILabel Cooldown;
	public UILabel skillName;
	public UILabel skillDetail;
	public UILabel EqdByCardsName;
	public UILabel EqdByCardsLevel;
	public GameObject [] EqdByCardsGrade;
	public GameObject lockTag;
	public GameObject useTag;
	public GameObject TouchMenu;
	public GameObject checkBox;
	public GameObject check;
	public GameObject sellBG;
	/// <summary>
	/// True while sell mode is on; SellChecked mirrors the shown entry's CheckedSellBox and is
	/// reset on each print.
	/// </summary>
	private bool SellState = false;
	private bool SellChecked = false;
	public GameObject enhanceButton;
	public Texture grayButton;
	public Texture blueButton;
	
	/// <summary>
	/// False from a print until 0.15 s later; CheckPosition skips the slot meanwhile, so it isn't
	/// moved again while the print animation starts.
	/// </summary>
	private bool Printed = false;
	
	public int currentLabel = 1;
	
	public GameObject menuBG;
	public GameObject menuLabelBG;
	
	private MonsterCardTextureContainer TextureComponent;
	private UITexture MenuBgUITexture;
	private UITexture MenuLabelBgUITexture;
	private UITexture SellBgUITexture;
	
	/// <summary>
	/// World-space x limits: a slot left of leftToleranceX moves forward in the list, and one right
	/// of rightToleranceX moves back.
	/// </summary>
	public float leftToleranceX = -9.6f;
	public float rightToleranceX = 10.0f;
	public float cardToCardDistance = 185.0f;
	
	public void SetData(MonsterCardListData data)
	{
		Data = data;
		// Convert.ToInt32 throws if the object name is not a number, so slot objects must be named
		// 0, 1, 2 and so on.
		this.currentIndex = (this.currentIndexModifier*10) + System.Convert.ToInt32(this.gameObject.name);
		
		PrintData();
	}
	
	public void ChangeLabel(int LabelPage)
	{
		currentLabel=LabelPage;

		// All four label groups are hidden first so only the chosen page's group ends up showing.
		if(status1Label.activeInHierarchy==true)
		{
			status1Label.SetActive(false);
		}
		if(status2Label.activeInHierarchy==true)
		{
			status2Label.SetActive(false);
		}
		if(skillLabel.activeInHierarchy==true)
		{
			skillLabel.SetActive(false);
		}

		if(EquippedByLabel.activeInHierarchy==true)
		{
			EquippedByLabel.SetActive(false);
		}
		// Texts are filled before the group is shown; page numbers outside 1 to 4 leave all groups
		// hidden.
		LabelPrint();
		
		switch(LabelPage)
		{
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
		}
		
		ChangeFilterLabelOnly(CurrentFilter);
	}
	
	public void RefreshLabel(string changedCardId)
	{
		this.currentIndex = this.currentIndexModifier * 10 + System.Convert.ToInt32(this.gameObject.name);
		
		// Reprints only when the slot is in range and shows the card whose illustration changed.
		if( Data != null && currentIndex < Data.monsterCard.Count && Data.monsterCard[currentIndex].monsterIllustId == changedCardId)
		{
			PrintData();
		}
	}
	
	public void CheckPosition ()
	{
		if(Data == null || gameObject.activeInHierarchy == false || Printed == false)
			return;
		
		// Loops because a fast scroll can carry a slot past more than one jump. Example: slot "3"
		// at modifier 0 is left of the limit and the list has at least 14 entries, so the modifier
		// becomes 1, currentIndex 13 and local x 13 * 185 = 2405. It never moves forward when
		// currentIndex + 10 would leave the list, nor back below modifier 0.
		while(true)
		{
			if(transform.position.x < leftToleranceX && (currentIndex+10) < Data.monsterCard.Count )
			{
				currentIndexModifier++;
				this.currentIndex = this.currentIndexModifier * 10 + System.Convert.ToInt32(this.gameObject.name);
				this.transform.localPosition = 
					new Vector3(currentIndex*cardToCardDistance, transform.localPosition.y, transform.localPosition.z);
				Printed = false;
			}
			else if(transform.position.x > rightToleranceX && currentIndexModifier > 0)
			{
				currentIndexModifier--;
				this.currentIndex = this.currentIndexModifier * 10 + System.Convert.ToInt32(this.gameObject.name);
				this.transform.localPosition = 
					new Vector3(currentIndex*cardToCardDistance, transform.localPosition.y, transform.localPosition.z);
				Printed = false;
			}
			else
			{
				break;
			}
		}
		// One print covers however many jumps were made.
		if(Printed == false)
		{
			PrintData();
		}
	}
	
	public void RefreshPosition()
	{
		// After a sort the slot keeps its index and reprints whatever entry now sits there; slots
		// whose name is past the count stay untouched.
		if(Data == null || Data.monsterCard.Count <= System.Convert.ToInt32(this.gameObject.name))
			return;
		
		PrintData();
	}
	
	public void ChangeFilter(UI.EnabledFilter filter)
	{
		// Alpha 1 of 255 leaves the overlay almost transparent.
		CannotTouch.GetComponent<UITexture>().color = new Color32(255,255,255,1);
		
		// Every overlay and message is cleared before the new filter is applied, so switching back
		// to Default needs no extra step.
		if(CannotTouch.activeInHierarchy == true)
		{
			CannotTouch.SetActive(false);
		}
		if(cantSell.activeInHierarchy == true)
		{
			cantSell.SetActive(false);
		}
		CurrentFilter = filter;

		if(CannotTouchSprite.activeInHierarchy == true)
			CannotTouchSprite.SetActive(false);

		CannotTouchMessage.text = string.Empty;
		switch(filter)
		{
			case UI.EnabledFilter.Default:
			{
				CannotTouch.SetActive(false);
				break;
			}
			case UI.EnabledFilter.LevelUp:
			{
                CannotTouch.SetActive(false);
				CannotTouchMessage.text = "Can't upgrade this card";
				
				if(Upgrade_Possibility == false)
				{
					CannotTouch.SetActive(true);
					CannotTouch.GetComponent<BoxCollider>().enabled = true;
					// BroadcastMessage reaches this object and its children, including this
					// component's SetGrayscale, which swaps in gray textures.
					BroadcastMessage("SetGrayscale");
				}
				break;
			}
			case UI.EnabledFilter.Sell:
			{
				_SellStack = false;
				CannotTouch.SetActive(false);
				CannotTouchMessage.text = string.Empty;
				
	            if(Sell_Possibility == false)
				{
					CannotTouch.SetActive(true);
					// Unsellable cards also get the cantSell mark, which the LevelUp filter never
					// shows.
					cantSell.SetActive(true);
					CannotTouch.GetComponent<BoxCollider>().enabled = true;
					BroadcastMessage("SetGrayscale");

                }
				break;
			}
		}
	}
	
	void ChangeFilterLabelOnly(UI.EnabledFilter filter)
	{
		// Restores the colored attribute icon and backgrounds through ResetColor before gray is
		// applied again; unlike ChangeFilter it hides no overlay that is already shown.
		BroadcastMessage("ResetColor");
		
		switch(filter)
		{
			case UI.EnabledFilter.Default:
			{
				break;
			}
			case UI.EnabledFilter.LevelUp:
			{
                CannotTouchMessage.text = "Can't upgrade this card";
				
				if(Upgrade_Possibility == false)
				{
					CannotTouch.SetActive(true);
					CannotTouch.GetComponent<BoxCollider>().enabled = true;
					BroadcastMessage("SetGrayscale");
				}
				break;
			}
			case UI.EnabledFilter.Sell:
			{
				_SellStack = false;
				CannotTouchMessage.text = string.Empty;
				
	            if(Sell_Possibility == false)
				{
					CannotTouch.SetActive(true);
					cantSell.SetActive(true);
					CannotTouch.GetComponent<BoxCollider>().enabled = true;
					BroadcastMessage("SetGrayscale");
                }
				break;
			}
		}
	}
	
	public void TouchedCard_forChangeMonsterCard()
	{
		// Sends the shown card's unique id to every receiver under the root.
		transform.root.BroadcastMessage("EquipMonsterCard",
		                                this.monsterUniqueId);
	}
	
	public void PrintData()
	{
		if(Data != null && Data.monsterCard.Count > this.currentIndex)
		{
			// Slots whose object name is at or past the list size print nothing, matching the
			// manager hiding them.
			if(Data.monsterCard.Count <= System.Convert.ToInt32(this.gameObject.name))
				return;
			
			monsterUniqueId = Data.monsterCard[currentIndex].monsterUniqueId;
			monsterUniqueId = Data.monsterCard[currentIndex].monsterUniqueId;
			MonsterIllust.sprite2D = ResourceManager.Instance.GetSprite(ResourceType.Sprite.MonsterIllustration_Rectangle, Data.monsterCard[currentIndex].monsterIllustId);
			
			PrintAttributeIcon(Data.monsterCard[currentIndex].attribute);
			PrintLabelBG(Data.monsterCard[currentIndex].grade);
			monsterCardName.text = Data.monsterCard[currentIndex].monsterCardName;
			
			if(Data.monsterCard[currentIndex].isLock == true)
			{
				lockTag.SetActive(true);
			}
			else if(lockTag.activeInHierarchy ==true)
			{
				lockTag.SetActive(false);
			}
			
			// A non-null userCardName marks the monster as equipped, shown by useTag.
			if( Data.monsterCard[currentIndex].userCardName != null)
			{
				useTag.SetActive(true);
			}
			else if(useTag.activeInHierarchy == true)
			{
				useTag.SetActive(false);
			}
			
			// Cached for the filter methods, which run later without an index.
			this.Sell_Possibility = Data.monsterCard[currentIndex].Sell_Possibility;
			this.Upgrade_Possibility = Data.monsterCard[currentIndex].Upgrade_Possibility;
			
			this.LabelPrint();
			
			// Because slots are recycled, the check mark is rebuilt from the entry's stored
			// CheckedSellBox and not kept on the slot.
			SellChecked = false;
			if(SellState == true)
			{
				SellModeIconManager();
				
				if(Data.monsterCard[currentIndex].CheckedSellBox == true)
				{
					SellChecked = true;
					if(sellBG.activeInHierarchy == true)
					{
						sellBG.SetActive(false);
					}
					this.check.SetActive(true);
                }
                else if(check.activeInHierarchy == true)
                {
                    this.sellBG.SetActive(true);
                    sellBG.GetComponent<UITexture>().alpha = 0.6f;
                    this.check.SetActive(false);
                }
			}
			GetComponent<WidgetEnableAnimation>().StartAnimation(false);
			
			// Printed turns true after 0.15 s, reopening the slot to CheckPosition.
			Invoke("PrintedComplete", 0.15f);
		}
	}
	
	void LabelPrint()
	{
		// Fills only the current page's texts; the other groups keep old values until their page
		// is chosen, and ChangeLabel refills them before showing them.
		switch(currentLabel)
		{
		case 1:
			Hp.text = Data.monsterCard[currentIndex].hp.ToString();
			Attack.text = Data.monsterCard[currentIndex].attack.ToString();
			size.text = Data.monsterCard[currentIndex].size.ToString();
			
			// Stars 0 to grade-1 are lit and the rest up to index 4 turned off, so grade must be 0
			// to 5 and Grade needs five entries.
			for(int i=0; i< Data.monsterCard[currentIndex].grade; i++)
			{
				Grade[i].SetActive(true);
			}
			
			for(int i= Data.monsterCard[currentIndex].grade; i<5; i++)
			{
				if(Grade[i].activeInHierarchy == true)
				{
					Grade[i].SetActive(false);
				}
			}
			this.GetComponent<HeroCardColorSelector>().SetLabelColor(Data.monsterCard[currentIndex].grade);
			break;
			
		case 2:
			attribute.text = Data.monsterCard[currentIndex].attribute.ToString();
			SummonMP.text = Data.monsterCard[currentIndex].mp.ToString();
			Cooldown.text = Data.monsterCard[currentIndex].cooldown.ToString();
			break;
			
		case 3:
        	// Null or empty skill names show as None.
        	if(Data.monsterCard[currentIndex].skillName == null || Data.monsterCard[currentIndex].skillName == string.Empty)
				skillName.text = "None";
			else
	        	skillName.text = Data.monsterCard[currentIndex].skillName;
			
			skillDetail.text = Data.monsterCard[currentIndex].skillSimpleDescription;
			break;
			
		case 4:
			for(int i=0; i<EqdByCardsGrade.Length; i++)
			{
				EqdByCardsGrade[i].SetActive(false);
			}
        	// With no owner the level is hidden; the stars were already cleared above.
        	if(Data.monsterCard[currentIndex].userCardName == null)
			{
				EqdByCardsName.text = "Unequipped";
				if(EqdByCardsLevel.gameObject.activeSelf == true)
					EqdByCardsLevel.gameObject.SetActive(false);
			}
			else
	        {
				EqdByCardsLevel.gameObject.SetActive(true);
				EqdByCardsName.text = Data.monsterCard[currentIndex].userCardName;
				EqdByCardsLevel.text = Data.monsterCard[currentIndex].userCardLevel.ToString();
				// Falls through downward so a grade-N owner lights stars 0..N-1. All stars are
				// turned off first, so none lit for an earlier card stay on.
				switch(Data.monsterCard[currentIndex].userCardGrade)
				{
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
	
	private void PrintedComplete()
	{
		this.Printed = true;
	}
	
	private void PrintAttributeIcon(Type_Attribute type)//Left Top attribute Icon
	{
		// The texture container is fetched once and cached for later calls.
		if(null == TextureComponent)
		{
			TextureComponent = GetComponent<MonsterCardTextureContainer>();
		}
		
		switch(type)
		{
		case Type_Attribute.Fire:
			AttributeIcon.mainTexture = TextureComponent.attributeIconFire;
			break;
			
		case Type_Attribute.Water:
			AttributeIcon.mainTexture = TextureComponent.attributeIconWater;
			break;
			
		case Type_Attribute.Wind:
			AttributeIcon.mainTexture = TextureComponent.attributeIconWind;
			break;
			
		case Type_Attribute.Light:
			AttributeIcon.mainTexture = TextureComponent.attributeIconLight;
			break;
			
		case Type_Attribute.Dark:
			AttributeIcon.mainTexture = TextureComponent.attributeIconDark;
			break;
		}
	}
	
    private void SellModeIconManager()//판매 모드에 들어설시 판매 가능 불가능 아이콘 처리
    {
        if(Data == null || Data.monsterCard.Count <= System.Convert.ToInt32(this.gameObject.name))
			return;
		
		if(TouchMenu.activeInHierarchy == true)
		{
			this.TouchMenu.SetActive(false);
		}
		
        if(Data.monsterCard[currentIndex].Sell_Possibility == true)
        {
            // Sellable cards get a checkbox and a lighter 0.6 alpha overlay; others lose the
            // checkbox and get a darker 0.9 overlay.
            checkBox.SetActive(true);
            sellBG.SetActive(true);
            sellBG.GetComponent<UITexture>().alpha = 0.6f;
            if(TouchMenu.activeInHierarchy == true)
        	{
				TouchMenu.SetActive(false);
			}
        }
        else
        {
        	if(checkBox.activeInHierarchy == true)
            	checkBox.SetActive(false);
            sellBG.SetActive(true);
            sellBG.GetComponent<UITexture>().alpha = 0.9f;
        }
    }
	
	void PrintLabelBG(int grade)
	{
		// Lights stars but never clears higher ones; LabelPrint on page 1 clears them.
		if(grade>0)
		{
			for(int i=0; i<grade; i++)
			{
				Grade[i].SetActive(true);
			}
		}
		
		// SendMessage reaches components on this object only, such as a SetLabelColor receiver.
		SendMessage("SetLabelColor",grade);
		
		// The border frame belongs to grade 4; lower grades hide it here and case 4 below shows
		// it.
		if(grade < 4 && grade4BorderFrame.activeInHierarchy == true )
		{
			grade4BorderFrame.SetActive(false);
		}
		
		
		if(null == TextureComponent)
		{
			TextureComponent = GetComponent<MonsterCardTextureContainer>();
		}
		
		// Component lookups are cached on first use.
		if(null == MenuBgUITexture)
		{
			MenuBgUITexture = menuBG.GetComponent<UITexture>();
		}
		
		if(null == MenuLabelBgUITexture)
		{
			MenuLabelBgUITexture = menuLabelBG.GetComponent<UITexture>();
		}
		
		if(null == SellBgUITexture)
		{
			SellBgUITexture = sellBG.GetComponent<UITexture>();
		}
		
	
		switch(grade)
		{
			case 1:
			{
				this.LabelBG.mainTexture = TextureComponent.labelBgGrade1;
				
				this.CardBG.mainTexture = TextureComponent.cardGrade1;
				this.MenuBgUITexture.mainTexture = TextureComponent.cardGrade1;
				this.MenuBgUITexture.MakePixelPerfect();
				this.MenuLabelBgUITexture.mainTexture = TextureComponent.labelBgGrade1;
				this.SellBgUITexture.mainTexture = TextureComponent.cardGrade1;
				this.SellBgUITexture.MakePixelPerfect();
				break;
			}
			case 2:
			{
				this.LabelBG.mainTexture = TextureComponent.labelBgGrade2;
				
				this.CardBG.mainTexture = TextureComponent.cardGrade2;
				this.MenuBgUITexture.mainTexture = TextureComponent.cardGrade2;
				this.MenuBgUITexture.MakePixelPerfect();
				this.MenuLabelBgUITexture.mainTexture = TextureComponent.labelBgGrade2;
				this.SellBgUITexture.mainTexture = TextureComponent.cardGrade2;
				this.SellBgUITexture.MakePixelPerfect();
				break;
			}
			case 3:
			{
				this.LabelBG.mainTexture = TextureComponent.labelBgGrade3;
				
				this.CardBG.mainTexture = TextureComponent.cardGrade3;
				this.MenuBgUITexture.mainTexture = TextureComponent.cardGrade3;
				this.MenuBgUITexture.MakePixelPerfect();
				this.MenuLabelBgUITexture.mainTexture = TextureComponent.labelBgGrade3;
				this.SellBgUITexture.mainTexture = TextureComponent.cardGrade3;
				this.SellBgUITexture.MakePixelPerfect();
				break;
			}
			case 4:
			{
				grade4BorderFrame.SetActive(true);
				this.LabelBG.mainTexture = TextureComponent.labelBgGrade4;
				
				this.CardBG.mainTexture = TextureComponent.cardGrade4;
				this.MenuBgUITexture.mainTexture = TextureComponent.cardGrade4;
				this.MenuBgUITexture.MakePixelPerfect();
				this.MenuLabelBgUITexture.mainTexture = TextureComponent.labelBgGrade4;
				this.SellBgUITexture.mainTexture = TextureComponent.cardGrade4;
				this.SellBgUITexture.MakePixelPerfect();
				break;
			}
		}
	}
	
	public void colliderOnOff(bool onoff)
	{
		if(onoff == true)
		{
			cardCollider.enabled = true;
		}
		else
		{
			cardCollider.enabled = false;
		}
	}
	
	void ResetColor()
	{
		// Receiver of the broadcast in ChangeFilterLabelOnly: repaints the colored icon and
		// backgrounds for the shown entry.
		this.PrintAttributeIcon(Data.monsterCard[currentIndex].attribute);
		this.PrintLabelBG(Data.monsterCard[currentIndex].grade);
	}
	
	void SetGrayscale()
	{
		if(null == TextureComponent)
		{
			TextureComponent = GetComponent<MonsterCardTextureContainer>();
		}
		
		// Gray variants come from the same texture container; the attribute icon and both
		// backgrounds are switched, chosen by attribute and grade.
		switch(Data.monsterCard[currentIndex].attribute)
		{
		case Type_Attribute.Fire:
			AttributeIcon.mainTexture = TextureComponent.attributeIconFire_gray;
			break;
			
		case Type_Attribute.Water:
			AttributeIcon.mainTexture = TextureComponent.attributeIconWater_gray;
			break;
			
		case Type_Attribute.Wind:
			AttributeIcon.mainTexture = TextureComponent.attributeIconWind_gray;
			break;
			
		case Type_Attribute.Light:
			AttributeIcon.mainTexture = TextureComponent.attributeIconLight_gray;
			break;
			
		case Type_Attribute.Dark:
			AttributeIcon.mainTexture = TextureComponent.attributeIconDark_gray;
			break;
		}
		
		switch(Data.monsterCard[currentIndex].grade)
		{
			case 1:
			{
				this.CardBG.mainTexture = TextureComponent.cardGrade1_gray;
				this.LabelBG.mainTexture = TextureComponent.labelBgGrade1_gray;
				break;
			}
			case 2:
			{
				this.CardBG.mainTexture = TextureComponent.cardGrade1_gray;
				this.LabelBG.mainTexture = TextureComponent.labelBgGrade1_gray;
				break;
			}
			case 3:
			{
				this.CardBG.mainTexture = TextureComponent.cardGrade2_gray;
				this.LabelBG.mainTexture = TextureComponent.labelBgGrade2_gray;
				break;
			}
			case 4:
			{
				this.CardBG.mainTexture = TextureComponent.cardGrade3_gray;
				this.LabelBG.mainTexture = TextureComponent.labelBgGrade3_gray;
				break;
			}
			case 5:
			{
				this.CardBG.mainTexture = TextureComponent.cardGrade5_gray;
				this.LabelBG.mainTexture = TextureComponent.labelBgGrade5_gray;
				break;
			}
		}
	}
	
	public void Touched_Card()
	{
		SoundManager.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		
		// Closes every card's menu first, so at most this card's menu is open after the tap.
		transform.root.BroadcastMessage("TouchMenuOff",
			SendMessageOptions.DontRequireReceiver);
		
        if(SellState == true)
        {
			// In sell mode a tap toggles the check on sellable cards only and tells the root to
			// add or remove the unique id from the sell selection; the state is also stored on the
			// entry so it survives recycling.
			if(Data.monsterCard[currentIndex].Sell_Possibility == true)
			{
                if(SellChecked == true)
                {
					transform.root.BroadcastMessage("minusSellArray", Data.monsterCard[currentIndex].monsterUniqueId);
					
	                if(check.activeInHierarchy == true)
	                {
	                    check.SetActive(false);
	                    sellBG.SetActive(true);
	                }
	                SellChecked = false;
	                Data.monsterCard[currentIndex].CheckedSellBox = false;
                }
                else
                {
	                check.SetActive(true);
	                sellBG.SetActive(false);
	                SellChecked = true;
	                Data.monsterCard[currentIndex].CheckedSellBox = true;
					transform.root.BroadcastMessage("AddSellArray", Data.monsterCard[currentIndex].monsterUniqueId);
                }
            }
        }
        else//SellState == false
        {
			// Outside sell mode the tap opens this card's menu, with the enhance button enabled
			// and blue only when the card can be upgraded.
			TouchMenu.SetActive(true);
			
			Data.monsterCard[currentIndex].MenuOpened = true;
			
			
			
			if(Data.monsterCard[currentIndex].Upgrade_Possibility == true)
			{
				enhanceButton.GetComponent<BoxCollider>().enabled = true;
				enhanceButton.GetComponent<UITexture>().mainTexture = blueButton;
			}
			else
			{
				enhanceButton.GetComponent<BoxCollider>().enabled = false;
				enhanceButton.GetComponent<UITexture>().mainTexture = grayButton;
			}
		}
	}
	
	private void TouchMenuOff()
	{
		if(TouchMenu.activeInHierarchy == true)
		{
			TouchMenu.SetActive(false);
		}
		
		// Every slot receives this broadcast, but only slot "0" clears MenuOpened across the whole
		// list, so the loop runs once per broadcast.
		if(this.gameObject.name == "0" && Data != null) 
		{
			for(int i = 0; i<Data.monsterCard.Count; ++i)
			{
				Data.monsterCard[i].MenuOpened = false;
			}
		}
	}
	
	public void Touched_Enhance()
	{
		SoundManager.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		
		// The message name comes from the MessageID enum; the receiver gets the shown card's
		// unique id.
		transform.root.BroadcastMessage(MessageID.MonsterCardManagementMsg.RequestMonsterUpgradeData.ToString(), Data.monsterCard[currentIndex].monsterUniqueId);
	}
	
	public void Touched_Profile()
	{
		SoundManager.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		
		transform.root.BroadcastMessage(MessageID.MonsterCardManagementMsg.RequestMonsterDetailData.ToString(), Data.monsterCard[currentIndex].monsterUniqueId);
	}
	
	void SellModeOn()
	{
		// Same range guards as PrintData; a slot past the list ignores sell mode.
		if(Data != null && Data.monsterCard.Count > this.currentIndex)
		{
			if(Data.monsterCard.Count <= System.Convert.ToInt32(this.gameObject.name))
				return;
		
			SellState = true;
			
	        // The overlay shows on every card in sell mode, at alpha 0.6 for sellable and 0.9 for
	        // unsellable ones.
	        sellBG.SetActive(true);
	        
			if(TouchMenu.activeInHierarchy == true)
			{
				TouchMenu.SetActive(false);
			}
			
	        if(Data.monsterCard[currentIndex].Sell_Possibility == true)
	        {
	            checkBox.SetActive(true);
	            
	            sellBG.GetComponent<UITexture>().alpha = 0.6f;
	            
	            if(TouchMenu.activeInHierarchy == true)
	        	{
					TouchMenu.SetActive(false);
				}
			}
	        else
	        {
	            sellBG.GetComponent<UITexture>().alpha = 0.9f;
	        }
		}
	}
	
	void SellModeOff()
	{
		if(Data != null && Data.monsterCard.Count > this.currentIndex)
		{
			if(Data.monsterCard.Count <= System.Convert.ToInt32(this.gameObject.name))
				return;
			
			// Leaving sell mode hides the overlay and, on sellable cards, clears the check marks;
			// the entries' stored CheckedSellBox values are left as they are.
			SellState = false;
			sellBG.SetActive(false);
	        if (Data.monsterCard[currentIndex].Sell_Possibility == true)
	        {
	            if (check.activeInHierarchy == true)
	            {
	                check.SetActive(false);
	            }
	            if (checkBox.activeInHierarchy == true)
	            {
	                checkBox.SetActive(false);
	            }
	            if (sellBG.activeInHierarchy == true)
	            {
	                sellBG.SetActive(false);
	            }
	            SellChecked = false;
	        }
		}
	}
}
