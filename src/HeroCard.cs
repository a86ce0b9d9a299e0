/*
 * Shows one card from a shared CandidateMembers list in a horizontally scrolling list of reused
 * slots. The GameObject's name is the slot number, and currentIndexModifier picks a block of ten
 * cards, so the slot shows currentIndex = currentIndexModifier * 10 + slot. SetData,
 * RefreshPosition, RefreshLabel, CheckPosition and HeroCardDataRefresh all end in PrintData, which
 * fills the illustration, icons, backgrounds, tags and the active stat panel from
 * Data.CardData[currentIndex]. Touches talk to the rest of the scene through messages broadcast
 * from the root transform. Per-card flags such as CheckedSellBox and MenuOpened are kept on the
 * shared card data, so they follow the card rather than the slot.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class HeroCard : MonoBehaviour 
{
    public CandidateMembers Data = null;

	/// <summary>
	/// World-space x limits read by CheckPosition: a slot left of leftToleranceX jumps ten cards
	/// forward, and one right of rightToleranceX jumps ten cards back.
	/// </summary>
	public float leftToleranceX = -8.6f;
	public float rightToleranceX = 9f;
	/// <summary>
	/// Local x spacing per card index; card 23 sits at 23 * 174 = 4002.
	/// </summary>
	public float cardToCardDistance = 174f;
	/// <summary>
	/// Screen-pixel distance on either axis that PressedCard treats as a move away from the press.
	/// </summary>
	public float touchThreshold = 50f;
	/// <summary>
	/// Block of ten cards this slot currently shows; it stays at 0 or above because CheckPosition
	/// only decrements it while it is positive.
	/// </summary>
	public int currentIndexModifier = 0;

    public int currentIndex;
	/// <summary>
	/// Stat panel that LabelPrint fills: 1 basic, 2 MP, 3 pet, 4 rune.
	/// </summary>
	public int currentLabel = 1;

	private int[] candidateCardId = new int[2];

	/// <summary>
	/// Seconds accumulated by PressedCard since it started.
	/// </summary>
	private float pressedTime = 0f;

	public GameObject CannotTouch;

	private string cardUniqueId;

    public UI2DSprite CharacterIllust;

	public UITexture JobIcon;
	public UITexture CardBG;
	public UITexture LabelBG;
	public UILabel CardName;
	public UITexture attributeIcon;

	public GameObject grade4BorderEffect;
	public GameObject grade5BorderEffect;

    public GameObject BasicLabel;
    public GameObject MpLabel;
    public GameObject MonsterLabel;
	public GameObject RuneLabel;

    public UILabel Level;
    public UILabel Hp;
    public UILabel Attack;
	public GameObject[] Grade;

	public UILabel Origin;
    public UILabel SummonCost;
    public UILabel BonusMP;
    public UILabel AttackRange;

	public UILabel MonsterCardName;
	public UILabel MonsterSize;
	public UILabel MonsterAttribute;
	public GameObject[] MonsterGrade;

	public GameObject[] Rune;

	public GameObject TouchMenu;

	public GameObject checkBox;
	public GameObject check;
	public GameObject sellBG;

	/// <summary>
	/// Switches Touched_Card between toggling the sell check and opening the touch menu.
	/// </summary>
	public bool SellState = false;
	/// <summary>
	/// Local mirror of the current card's CheckedSellBox, reloaded on every PrintData.
	/// </summary>
	private bool SellChecked = false;

	private HeroListCardDrag heroListCardDrag;

	public GameObject lockTag;
	public GameObject leaderTag;
	public GameObject partyTag;

	// Popup
	public UnityEngine.GameObject menuBG;
	public UnityEngine.GameObject menuLabelBG;
	public UnityEngine.GameObject evolveButton;
	public UnityEngine.GameObject enhanceButton;

	public UnityEngine.Texture blueButton;
	public UnityEngine.Texture grayButton;

	/// <summary>
	/// Becomes true 0.15 s after PrintData, through PrintedComplete; until then CheckPosition does
	/// nothing.
	/// </summary>
	private bool Printed = false;

	/// <summary>
	/// Component caches filled lazily on first use by the Print methods and SetGrayscale.
	/// </summary>
	private CardTextureContainer TextureComponent;
	private UITexture MenuBgUITexture;
	private UITexture MenuLabelBgUITexture;
	private UITexture SellBgUITexture;

	public void SetData(CandidateMembers data)
    {
        Data = data;

        // The slot name must parse as an integer, or Convert.ToInt32 throws; slot "3" with
        // modifier 2 gives index 23. PrintData draws nothing if the index is past the end of the
        // list.
        currentIndex = currentIndexModifier * 10 + Convert.ToInt32(gameObject.name);

        if (currentIndex >= Data.CardData.Count)
        {
        }

        PrintData();
    }

    public void RefreshPosition()
    {
		// Returns when there is no data, or when the list has no card for this slot number even in
		// the first block.
		if (Data == null || Data.CardData.Count <= Convert.ToInt32(gameObject.name))
            return;

        PrintData();
    }

	public void RefreshLabel(string changedCardId) {
		leaderTag.SetActive(Convert.ToInt32(Data.CardData[currentIndex].IllustId) == Singleton<UserManager>.Instance.UserData.LeaderCard);

		// The index is recomputed before the comparison, so the reprint matches changedCardId
		// against the slot's current card.
		currentIndex = currentIndexModifier * 10 + Convert.ToInt32(gameObject.name);

		if (Data != null && Data.CardData[currentIndex].IllustId == changedCardId) {
			PrintData();
		}
	}
    /// <summary>
    /// Moves this slot to the block of ten the scroll now needs. The loop repeats, so a fast scroll
    /// across several blocks resolves in one call. With slot "4", modifier 0 and 20 cards, moving
    /// past the left limit gives index 14 and local x = 14 * 174 = 2436; a second step would need
    /// index 24 &lt; 20, so it stops.
    /// </summary>
    public void CheckPosition()
    {
        // Waiting for Printed keeps a slot from being moved again while its last redraw is still
        // animating.
        if (Data == null || gameObject.activeInHierarchy == false || Printed == false)            
            return;

        while (true)
        {
            if (this.transform.position.x < leftToleranceX && (currentIndex + 10) < Data.CardData.Count)
            {
                this.currentIndexModifier++;

                currentIndex = currentIndexModifier * 10 + Convert.ToInt32(gameObject.name);

                this.transform.localPosition = new Vector3(currentIndex * cardToCardDistance, this.transform.localPosition.y, this.transform.localPosition.z);

                // The redraw is deferred to a single PrintData after the loop, however many steps
                // were taken.
                Printed = false;
            }
            else if (this.transform.position.x > rightToleranceX && currentIndexModifier > 0)
            {
                this.currentIndexModifier--;

                currentIndex = currentIndexModifier * 10 + Convert.ToInt32(gameObject.name);

                this.transform.localPosition = new Vector3(currentIndex * cardToCardDistance, this.transform.localPosition.y, this.transform.localPosition.z);

                Printed = false;
            }
            else
                break;
        }

        if(Printed== false)
            PrintData();
    }


    /// <summary>
    /// Hides all four panels, refills the text for the new type through LabelPrint, then shows the
    /// matching panel. A type outside 1 to 4 leaves every panel hidden.
    /// </summary>
    public void ChangeLabel(int type)
    {
        currentLabel = type;

        if(BasicLabel.activeInHierarchy)
			BasicLabel.SetActive(false);

        if(MpLabel.activeInHierarchy)
            MpLabel.SetActive(false);

        if(MonsterLabel.activeInHierarchy)
            MonsterLabel.SetActive(false);

		if(RuneLabel.activeInHierarchy)
            RuneLabel.SetActive(false);

		LabelPrint();

        switch (type)
        {
            case 1:
                BasicLabel.SetActive(true);
                break;
            case 2:
                MpLabel.SetActive(true);
                break;
            case 3:
                MonsterLabel.SetActive(true);
                break;
            case 4:
				RuneLabel.SetActive(true);
                break;
        }
    }

	/// <summary>
	/// The sign of index carries the state and its absolute value the card's illust id. 1005 shows
	/// the party tag on card 1005, -1005 hides it, and other cards ignore the call.
	/// </summary>
	public void SetPartyTag(int index) {
		int tempIndex = index;

		if (Convert.ToUInt32(Data.CardData[currentIndex].IllustId) != Mathf.Abs(tempIndex))
			return;

		if (index > 0) {
			partyTag.SetActive(true);
		}
		else {
			if(partyTag.activeInHierarchy)
				partyTag.SetActive(false);
		}
	}

	/// <summary>
	/// Writes upgraded stats into the shared card entry when the illust id matches, so the list
	/// data stays current, then redraws.
	/// </summary>
	void HeroCardDataRefresh(CardManagermentScene.HeroCardUpgradedData data) {
		if (Convert.ToInt32(Data.CardData[currentIndex].IllustId) == data.index) {
			Data.CardData[currentIndex].Attack = data.attack;
			Data.CardData[currentIndex].HP = data.hp;
			Data.CardData[currentIndex].Level = data.level;
			Data.CardData[currentIndex].BonusMP = data.mpBonus;

			PrintData();
		}
	}

	/// <summary>
	/// Runs each frame, adding deltaTime to pressedTime and following the first touch. It keeps the
	/// Began position and the latest Moved position, and Vector2.zero stands for not yet set. With
	/// a threshold of 50, a move from (100,100) to (151,100) leaves the ±50 box and logs a cancel.
	/// </summary>
	IEnumerator PressedCard() {
		Vector2 startTouchPos = Vector2.zero;
		Vector2 currentTouchPos = Vector2.zero;

		pressedTime = 0f;

		while (true) {
			pressedTime += Time.deltaTime;

			if (Input.touchCount > 0)
			{
				Touch touch = Input.GetTouch(0);

				Vector2 touchPos = touch.position;

				switch (touch.phase)
				{
				case TouchPhase.Began:
					startTouchPos = touchPos;
					break;
				case TouchPhase.Moved:
					currentTouchPos = touchPos;
					break;
				}

				if (startTouchPos != Vector2.zero && currentTouchPos != Vector2.zero)
				{
					if (startTouchPos.x + touchThreshold < currentTouchPos.x || 
						startTouchPos.x - touchThreshold > currentTouchPos.x || 
						startTouchPos.y + touchThreshold < currentTouchPos.y || 
						startTouchPos.y - touchThreshold > currentTouchPos.y)
					{
						Debug.Log("DetailView Press cancel");

						// Stopping by name only affects a run that was started with
						// StartCoroutine("PressedCard").
						StopCoroutine("PressedCard");
					}
				}
			}


			yield return null;
		}
	}



    public void Touched_Card()
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);

		// Closes the open touch menu on every slot, including this one, before this touch is
		// handled.
		this.gameObject.transform.root.BroadcastMessage ("TouchMenuOff", SendMessageOptions.DontRequireReceiver);

		if (SellState) {
			// Only cards that are neither leader, party member nor locked can be toggled for sale;
			// touches on other cards do nothing in sell mode.
			if (Data.CardData [currentIndex]._isLeader == false &&
			    Data.CardData [currentIndex]._isJoinedParty == false &&
			    Data.CardData [currentIndex]._isLock == false) {
				if (SellChecked) {
					// Unchecking removes the unique id from the sell list and clears the shared
					// CheckedSellBox, so the state is right when another slot later shows this
					// card.
					gameObject.transform.root.BroadcastMessage ("minusSellArray", Data.CardData [currentIndex].uniqueId);

					if (check.activeInHierarchy) {
						check.SetActive (false);
						sellBG.SetActive (true);
					}

					SellChecked = false;

					Data.CardData [currentIndex].CheckedSellBox = false;
				} else {
					check.SetActive (true);
					sellBG.SetActive (false);

					SellChecked = true;
					Data.CardData [currentIndex].CheckedSellBox = true;

					gameObject.transform.root.BroadcastMessage ("AddSellArray", Data.CardData [currentIndex].uniqueId);
				}
			}
		} else {
			TouchMenu.SetActive (true);
			Data.CardData [currentIndex].MenuOpened = true;

			// The enhance button is disabled only when Level equals MaxLevel exactly.
			if (Data.CardData[currentIndex].MaxLevel == Data.CardData[currentIndex].Level) {
				enhanceButton.GetComponent<BoxCollider> ().enabled = false;
				enhanceButton.GetComponent<UITexture> ().mainTexture = grayButton;
			} else {
				enhanceButton.GetComponent<BoxCollider> ().enabled = true;
				enhanceButton.GetComponent<UITexture> ().mainTexture = blueButton;
			}

			Debug.Log ("EvolveCheck:" + Data.CardData [currentIndex].IllustId + " / " + Data.CardData [currentIndex].EvolutionIndex + " / " + Data.CardData [currentIndex].Level + " / " + FormulaManager.GetCardMaxLevel(Data.CardData [currentIndex].Grade));

			// Evolve needs a positive EvolutionIndex and a level at or above the maximum
			// FormulaManager gives for the card's grade.
			if (Data.CardData [currentIndex].EvolutionIndex > 0 && Data.CardData [currentIndex].Level >= FormulaManager.GetCardMaxLevel(Data.CardData [currentIndex].Grade)) {
				Debug.Log ("EvolveCheck true");

				evolveButton.GetComponent<UITexture> ().mainTexture = blueButton;
				evolveButton.GetComponent<BoxCollider> ().enabled = true;
			} else {
				Debug.Log ("EvolveCheck false");

				evolveButton.GetComponent<UITexture> ().mainTexture = grayButton;
				evolveButton.GetComponent<BoxCollider> ().enabled = false;
			}
		}
    }

	void TouchMenuOff() {
		if(TouchMenu.activeInHierarchy)
			TouchMenu.SetActive (false);

		// Every slot receives the broadcast, so only slot "0" clears MenuOpened across all cards,
		// and the loop runs once per broadcast rather than once per slot.
		if (this.gameObject.name == "0") {
			for (int i = 0; i < Data.CardData.Count; i++) {
				Data.CardData [i].MenuOpened = false;
			}
		}
	}

    public void Touched_Enhance()
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		// Enhance and profile requests send the card's uniqueId, while evolve sends its IllustId.
		gameObject.transform.root.BroadcastMessage(MessageID.CardManagementMsg.RequestUpgradeDataInfo.ToString(), Data.CardData[currentIndex].uniqueId);

		TouchMenuOff ();
    }

	public void Touched_Evolve() {
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
	    gameObject.transform.root.BroadcastMessage(MessageID.CardManagementMsg.RequestEvolveDataInfo.ToString(), Data.CardData[currentIndex].IllustId);

		TouchMenuOff ();
	}

	public void Touched_Profile()
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);

        gameObject.transform.root.BroadcastMessage(MessageID.CardManagementMsg.RequestDetailViewInfo.ToString(), Data.CardData[currentIndex].uniqueId);

		TouchMenuOff ();
    }

	private void SellModeOn() {
		SellState = true;

		SellModeIconManager ();
	}

	/// <summary>
	/// Always hides the sell overlay. For sellable cards it also hides the check and checkbox, then
	/// clears CheckedSellBox on all cards through SellModeResetter. A slot with no card returns
	/// early and skips that reset.
	/// </summary>
	private void SellModeOff() {
		SellState = false;

		if (sellBG.activeInHierarchy)
			sellBG.SetActive (false);

		if (Data == null || Data.CardData.Count <= Convert.ToInt32(gameObject.name))
			return;

		if (Data.CardData[currentIndex]._isLeader == false &&
			Data.CardData[currentIndex]._isJoinedParty == false &&
			Data.CardData[currentIndex]._isLock == false) {

			if (check.activeInHierarchy)
				check.SetActive (false);

			if (checkBox.activeInHierarchy)
				checkBox.SetActive (false);

			SellChecked = false;
		}

		SellModeResetter ();
	}

	private void SellModeResetter() {
		// Like TouchMenuOff, only slot "0" does the list-wide reset, so it runs once.
		if (this.gameObject.name == "0") {
			for (int i = 0; i < Data.CardData.Count; i++) {
				Data.CardData [i].CheckedSellBox = false;
			}
		}
	}

	/// <summary>
	/// Sellable cards get a checkbox and an overlay at alpha 0.6. Leader, party and locked cards
	/// get no checkbox and a denser 0.9 overlay that marks them as not selectable.
	/// </summary>
	private void SellModeIconManager() {
		if (Data == null || Data.CardData.Count <= Convert.ToInt32(gameObject.name))
			return;

		if (TouchMenu.activeInHierarchy)
			TouchMenu.SetActive (false);

		if (Data.CardData[currentIndex]._isLeader == false &&
			Data.CardData[currentIndex]._isJoinedParty == false &&
			Data.CardData[currentIndex]._isLock == false) {
			
			checkBox.SetActive (true);
			sellBG.SetActive (true);
			sellBG.GetComponent<UITexture> ().alpha = 0.6f;
		} else {
			if (checkBox.activeInHierarchy)
				checkBox.SetActive (false);

			sellBG.SetActive (true);
			sellBG.GetComponent<UITexture> ().alpha = 0.9f;
		}
	}

	public void Touched_CannotTouch() {
	}

	/// <summary>
	/// Shows the blocking overlay; the next successful PrintData hides it again.
	/// </summary>
	public void DataIsNull() {
		CannotTouch.SetActive (true);
    }

    private void PrintData()
    {
        // Both checks must pass: the computed index must be in range, and the list must have a
        // card for this slot number at all.
        if (Data != null && Data.CardData.Count > currentIndex)
        {


			if (Data.CardData.Count <= Convert.ToInt32(gameObject.name))
				return;
						
			gameObject.SetActive(true);

			CharacterIllust.sprite2D = Singleton<ResourceManager>.Instance.GetSprite(ResourceType.Sprite.CardIllustration_Rectangle, Data.CardData[currentIndex].IllustId);

			PrintAttributeIcon(Data.CardData[currentIndex].Attribute);
			PrintJobIcon(Data.CardData[currentIndex].Job);
			PrintLabelBG(Data.CardData[currentIndex].Grade);

			if(CannotTouch.activeInHierarchy)
				CannotTouch.SetActive(false);

			cardUniqueId = Data.CardData[currentIndex].uniqueId;

			CardName.text = Data.CardData[currentIndex].Name;

			if(Data.CardData[currentIndex]._isLock == true)
				lockTag.SetActive(true);
			else {
				if(lockTag.activeInHierarchy)
					lockTag.SetActive(false);
			}

			leaderTag.SetActive(Convert.ToInt32(Data.CardData[currentIndex].IllustId) == Singleton<UserManager>.Instance.UserData.LeaderCard);

			if(Data.CardData[currentIndex]._isJoinedParty == true)
				partyTag.SetActive(true);
			else {
				if(partyTag.activeInHierarchy)
					partyTag.SetActive(false);
			}

			LabelPrint();

			heroListCardDrag = gameObject.GetComponent<HeroListCardDrag>();

			if (null != heroListCardDrag)
			{
				heroListCardDrag.CardGenerate(Data.CardData[currentIndex]);
			}

			// Local check state is restored from CheckedSellBox on the card data, which outlives
			// slot reuse.
			SellChecked = Data.CardData[currentIndex].CheckedSellBox;

			if (SellState) {

				SellModeIconManager ();

				if (Data.CardData [currentIndex].CheckedSellBox) {
					if (sellBG.activeInHierarchy)
						sellBG.SetActive (false);
					
					check.SetActive (true);
				} else {
					if (check.activeInHierarchy) {
						sellBG.SetActive (true);
						sellBG.GetComponent<UITexture> ().alpha = 0.6f;

						check.SetActive (false);
					}
				}
			}
				
			// Needs a WidgetEnableAnimation on the same object. CheckPosition stays idle until
			// PrintedComplete runs 0.15 s later.
			GetComponent<WidgetEnableAnimation>().StartAnimation(false);
			Invoke ("PrintedComplete", 0.15f);
        }
    }

    private void LabelPrint()
    {
        switch (currentLabel)
        {
            case 1:
                // Shows level over maximum, for example "12/40".
                Level.text = Data.CardData[currentIndex].Level + "/" + Data.CardData[currentIndex].MaxLevel;
                Hp.text = Data.CardData[currentIndex].HP.ToString();
                Attack.text = Data.CardData[currentIndex].Attack.ToString();
                break;
            case 2:
                Origin.text = Data.CardData[currentIndex].Origin;
                SummonCost.text = Data.CardData[currentIndex].SummonCost.ToString();
                BonusMP.text = Data.CardData[currentIndex].BonusMP.ToString();
                AttackRange.text = Data.CardData[currentIndex].AttackReach.ToString();                
                break;
            case 3:
					// A null equipped pet name means no pet, so the size and attribute text are
					// cleared and every star is turned off.
					if (Data.CardData[currentIndex].MonsterCardName_Equipped != null)
					{
						MonsterCardName.text = "Pet name : " + Data.CardData[currentIndex].MonsterCardName_Equipped;
						MonsterSize.text = "Size : " + Data.CardData[currentIndex].MonsterCardSize_Equipped.ToString();
						MonsterAttribute.text = "Attribute : " + Data.CardData[currentIndex].MonsterCardAttribute_Equipped.ToString();	
						PrintMonsterGradeStar(Data.CardData[currentIndex].MonsterCardGrade_Equipped);
					}
					else
					{
						MonsterCardName.text = "Not equipped pet";
						MonsterSize.text = string.Empty;
						MonsterAttribute.text = string.Empty;	
						PrintMonsterGradeStar(0);
					}
				break;
			case 4:
				PrintRuneSlot(Data.CardData[currentIndex].MaxRuneSlot, Data.CardData[currentIndex].RuneId_Equipped);
				break;
        }
    }

	void PrintedComplete() {
		Printed = true;
	}

	private void PrintAttributeIcon(Type_Attribute type) {

		if (null == TextureComponent)
		{
			TextureComponent = GetComponent<CardTextureContainer>();
		}
		
		
        // A value with no case keeps whatever texture the icon already had.
        switch (type)
        {
            case Type_Attribute.Fire:
                attributeIcon.mainTexture = TextureComponent.attributeIconFire;
                break;
            case Type_Attribute.Water:
			attributeIcon.mainTexture = TextureComponent.attributeIconWater;
                break;
            case Type_Attribute.Wind:
		attributeIcon.mainTexture = TextureComponent.attributeIconWind;
                break;
            case Type_Attribute.Light:
		attributeIcon.mainTexture = TextureComponent.attributeIconLight;
                break;
            case Type_Attribute.Dark:
		attributeIcon.mainTexture = TextureComponent.attributeIconDark;
                break;
        }
    }

    private void PrintJobIcon(Type_Job type)
    {

        if (null == TextureComponent)
        {
            TextureComponent = GetComponent<CardTextureContainer>();
        }

        switch (type)
        {
            case Type_Job.Pierce:
                JobIcon.mainTexture = TextureComponent.jobIcon_Assault;
                break;
            case Type_Job.Impact:
                JobIcon.mainTexture = TextureComponent.jobIcon_Blow;
                break;
            case Type_Job.Bow:
                JobIcon.mainTexture = TextureComponent.jobIcon_Bow;
                break;
            case Type_Job.Healer:
                JobIcon.mainTexture = TextureComponent.jobIcon_Cure;
                break;
            case Type_Job.Gun:
                JobIcon.mainTexture = TextureComponent.jobIcon_Gun;
                break;
            case Type_Job.Magic:
                JobIcon.mainTexture = TextureComponent.jobIcon_Magic;
                break;
            case Type_Job.Slash:
                JobIcon.mainTexture = TextureComponent.jobIcon_Slash;
                break;
        }
    }
    
    private void PrintLabelBG(int grade)
    {
		// For grade 3, Grade[0] to Grade[2] turn on and Grade[3] and Grade[4] turn off. A grade of
		// 0 or below leaves the stars unchanged. Grade needs at least five entries, and the grade
		// must not exceed 5.
		if (grade > 0) {
			for (int i = 0; i < grade; i++) {
				Grade [i].SetActive (true);
			}

			for (int i = grade; i < 5; i++) {
				if(Grade[i].activeInHierarchy)
					Grade [i].SetActive (false);
			}
		}

		this.gameObject.GetComponent<HeroCardColorSelector> ().SetLabelColor (grade);

		// Both border effects are cleared first, so only grade 4 or grade 5 ends with one active.
		grade4BorderEffect.SetActive (false);
		grade5BorderEffect.SetActive (false);

		if (null == TextureComponent)
		{
			TextureComponent = GetComponent<CardTextureContainer>();
		}

		if (null == MenuBgUITexture)
		{
			MenuBgUITexture = menuBG.GetComponent<UITexture>();
		}

		if (null == MenuLabelBgUITexture)
		{
			MenuLabelBgUITexture = menuLabelBG.GetComponent<UITexture>();
		}

		if (null == SellBgUITexture)
		{
			SellBgUITexture = sellBG.GetComponent<UITexture>();
		}	

		switch (grade)
		{
			case 1:
				LabelBG.mainTexture = TextureComponent.labelBgGrade1;
				CardBG.mainTexture = TextureComponent.cardGrade1;

				// The menu and sell overlays use the same card background as the card, and
				// MakePixelPerfect sizes each widget to its new texture.
				MenuBgUITexture.mainTexture = TextureComponent.cardGrade1;
				MenuBgUITexture.MakePixelPerfect();

				MenuLabelBgUITexture.mainTexture = TextureComponent.labelBgGrade1;
				MenuLabelBgUITexture.MakePixelPerfect();

				SellBgUITexture.mainTexture = TextureComponent.cardGrade1;
				SellBgUITexture.MakePixelPerfect();
				break;
			case 2:
				LabelBG.mainTexture = TextureComponent.labelBgGrade2;
				CardBG.mainTexture = TextureComponent.cardGrade2;

				MenuBgUITexture.mainTexture = TextureComponent.cardGrade2;
				MenuBgUITexture.MakePixelPerfect();

				MenuLabelBgUITexture.mainTexture = TextureComponent.labelBgGrade2;
				MenuLabelBgUITexture.MakePixelPerfect();

				SellBgUITexture.mainTexture = TextureComponent.cardGrade2;
				SellBgUITexture.MakePixelPerfect();
				break;
			case 3:
				LabelBG.mainTexture = TextureComponent.labelBgGrade3;
				CardBG.mainTexture = TextureComponent.cardGrade3;

				MenuBgUITexture.mainTexture = TextureComponent.cardGrade3;
				MenuBgUITexture.MakePixelPerfect();

				MenuLabelBgUITexture.mainTexture = TextureComponent.labelBgGrade3;
				MenuLabelBgUITexture.MakePixelPerfect();

				SellBgUITexture.mainTexture = TextureComponent.cardGrade3;
				SellBgUITexture.MakePixelPerfect();
				break;
			case 4:
				grade4BorderEffect.SetActive (true);
				LabelBG.mainTexture = TextureComponent.labelBgGrade4;
				CardBG.mainTexture = TextureComponent.cardGrade4;

				MenuBgUITexture.mainTexture = TextureComponent.cardGrade4;
				MenuBgUITexture.MakePixelPerfect();

				MenuLabelBgUITexture.mainTexture = TextureComponent.labelBgGrade4;
				MenuLabelBgUITexture.MakePixelPerfect();

				SellBgUITexture.mainTexture = TextureComponent.cardGrade4;
				SellBgUITexture.MakePixelPerfect();
				break;
			case 5:
				grade5BorderEffect.SetActive (true);
				LabelBG.mainTexture = TextureComponent.labelBgGrade5;
				CardBG.mainTexture = TextureComponent.cardGrade5;

				MenuBgUITexture.mainTexture = TextureComponent.cardGrade5;
				MenuBgUITexture.MakePixelPerfect();

				MenuLabelBgUITexture.mainTexture = TextureComponent.labelBgGrade5;
				MenuLabelBgUITexture.MakePixelPerfect();

				SellBgUITexture.mainTexture = TextureComponent.cardGrade5;
				SellBgUITexture.MakePixelPerfect();
				break;
		}
    }

	/// <summary>
	/// Turns on the first grade stars and turns off the rest.
	/// </summary>
	private void PrintMonsterGradeStar(int grade)
	{
		if (grade > 0)
		{
			for (int i=0; i < grade; i++)
			{
				MonsterGrade[i].SetActive(true);
			}
		}

		// Grade 2 with five stars turns on 0 and 1 and off 2 to 4. Mathf.Max makes a negative
		// grade clear every star.
		for (int i = Mathf.Max(grade, 0); i < MonsterGrade.Length; i++)
		{
			MonsterGrade[i].SetActive(false);
		}
	}

	/// <summary>
	/// Hides the first six rune widgets, shows the first `slot` of them, then textures one widget
	/// per equipped entry. A nonzero id uses the looked-up rune's Index as the texture name, and a
	/// zero id uses the "cardlist_runelist_none" image. Rune needs at least six entries and at
	/// least rune.Count entries.
	/// </summary>
	private void PrintRuneSlot(int slot, List<ulong> rune) {
		for (int i = 0; i < 6; i++) {
			if(Rune[i].activeInHierarchy)
				Rune [i].SetActive (false);
		}

		if (slot > 0) {
			for (int i = 0; i < slot; i++) {
				Rune [i].SetActive (true);
			}
		}

		if (rune.Count > 0) {
			for (int i = 0; i < rune.Count; i++) {
				if (rune [i] != 0) {
					RuneData runeData = Singleton<UserManager>.Instance.GetRuneData (rune [i]);

					Rune [i].GetComponent<UITexture> ().mainTexture = Singleton<ResourceManager>.Instance.GetTexture (ResourceType.Texture.UI_Image, runeData.Index.ToString ());
				} else {
					RuneData runeData = Singleton<UserManager>.Instance.GetRuneData (rune [i]);

					Rune [i].GetComponent<UITexture> ().mainTexture = Singleton<ResourceManager>.Instance.GetTexture (ResourceType.Texture.UI_Image, "cardlist_runelist_none");
				}
			}
		}
	}

	/// <summary>
	/// Restores the colored attribute, job and grade textures through the Print methods, undoing
	/// SetGrayscale.
	/// </summary>
	void ResetColor() {
		PrintAttributeIcon (Data.CardData[currentIndex].Attribute);

		PrintJobIcon(Data.CardData[currentIndex].Job);
		
		PrintLabelBG(Data.CardData[currentIndex].Grade);
	}

	/// <summary>
	/// Replaces the attribute, card, label and job textures with versions picked by the card's
	/// attribute, grade and job; ResetColor switches back.
	/// </summary>
	void SetGrayscale() {

		if (null == TextureComponent)
		{
			TextureComponent = GetComponent<CardTextureContainer>();
		}

		switch (Data.CardData [currentIndex].Attribute) {
		case Type_Attribute.Fire:
			attributeIcon.mainTexture = TextureComponent.attributeIconFire_gray;
			break;
		case Type_Attribute.Water:
			attributeIcon.mainTexture = TextureComponent.attributeIconWater_gray;
			break;
		case Type_Attribute.Wind:
			attributeIcon.mainTexture = TextureComponent.attributeIconWind_gray;
			break;
		case Type_Attribute.Light:
			attributeIcon.mainTexture = TextureComponent.attributeIconLight_gray;
			break;
		case Type_Attribute.Dark:
			attributeIcon.mainTexture = TextureComponent.attributeIconDark_gray;
			break;
		}

		switch (Data.CardData [currentIndex].Grade) {
		case 1:
			CardBG.mainTexture = TextureComponent.cardGrade1_gray;
			LabelBG.mainTexture = TextureComponent.labelBgGrade1_gray;
			break;
		case 2:
			CardBG.mainTexture = TextureComponent.cardGrade1_gray;
			LabelBG.mainTexture = TextureComponent.labelBgGrade1_gray;
			break;
		case 3:
			CardBG.mainTexture = TextureComponent.cardGrade2_gray;
			LabelBG.mainTexture = TextureComponent.labelBgGrade2_gray;
			break;
		case 4:
			CardBG.mainTexture = TextureComponent.cardGrade3_gray;
			LabelBG.mainTexture = TextureComponent.labelBgGrade3_gray;
			break;
		case 5:
			CardBG.mainTexture = TextureComponent.cardGrade5_gray;
			LabelBG.mainTexture = TextureComponent.labelBgGrade5_gray;
			break;
		}

		switch (Data.CardData [currentIndex].Job) {
		case Type_Job.Pierce:
			JobIcon.mainTexture = TextureComponent.jobIcon_Assault_gray;
			break;
		case Type_Job.Impact:
			JobIcon.mainTexture = TextureComponent.jobIcon_Blow_gray;
			break;
		case Type_Job.Bow:
			JobIcon.mainTexture = TextureComponent.jobIcon_Bow_gray;
			break;
		case Type_Job.Gun:
			JobIcon.mainTexture = TextureComponent.jobIcon_Gun_gray;
			break;
		case Type_Job.Magic:
			JobIcon.mainTexture = TextureComponent.jobIcon_Magic;
			break;
		case Type_Job.Healer:
			JobIcon.mainTexture = TextureComponent.jobIcon_Cure_gray;
			break;
		case Type_Job.Slash:
			JobIcon.mainTexture = TextureComponent.jobIcon_Slash_gray;
			break;
		}
	}

}
