/*
 * Popup where the player picks a difficulty and a party before a guild battle stage. After the
 * popup is created, dataReceiver stores the stage's difficulty data and party page. It then shows
 * clear tags and Easy-level weapon bonuses and opens the party frame. Each difficulty button
 * slides and recolours a ring indicator and broadcasts the chosen difficulty to the root. It also
 * disables all three buttons until TweenPositionEnd re-enables them. goStage and the X button save
 * the current party when its frame is showing, then start the stage or close the popup.
 */
using UnityEngine;

public class CharacterSelectPopupScript_guildBattle : MonoBehaviour {

	public DifficultData DData;
	public PartyPage PPage;
	
	public UILabel stageTitle;
	public UITexture stageAttribute;
	public Texture attributeFire;
	public Texture attributeWater;
	public Texture attributeWind;
	public Texture attributeLight;
	public Texture attributeDark;

	public GameObject EasyButton;//Difficult Indicator
	public GameObject NormalButton;//Difficult Indicator
	public GameObject HardButton;//Difficult Indicator

	public GameObject EasyClearTag;
	public GameObject NormalClearTag;
	public GameObject HardClearTag;

	public GameObject DifficultSelectIndicator;
	private TweenPosition RingTweener;
	private TweenColor RingTweenerColor;

	public Color ModLabelNormalColor;
	public Color ModLabelBoldColor;

	public UILabel slashLabel;
	public UILabel assaultLabel;
	public UILabel blowLabel;
	public UILabel bowLabel;
	public UILabel magicLabel;
	public UILabel gunLabel;
	public UILabel cureLabel;

	/// <summary>
	/// Ring slot: 1 is Easy on the left in green, 2 is Normal in the middle in yellow, and 3 is
	/// Hard on the right in red.
	/// </summary>
	public int CurrentRingPosition;
	private Vector3 IndicatorLeftPosition;
	private Vector3 IndicatorMiddlePosition;
	private Vector3 IndicatorRightPosition;

	public GameObject startButton;

	public GameObject PartyPageFrame;

	private GameObject guildRoot;
	
	//---------------------------------------------

	void Awake() {
		//Init indicators
		DifficultSelectIndicator.GetComponent<UITexture>().color = Color.green;
		RingTweener = DifficultSelectIndicator.GetComponent<TweenPosition>();
		RingTweenerColor = DifficultSelectIndicator.GetComponent<TweenColor>();
		// Starts at slot 1 to match the green colour set above and the Easy difficulty broadcast
		// in Start.
		CurrentRingPosition = 1;
		// Local positions of the three slots from left to right, used as tween targets and start
		// points.
		IndicatorLeftPosition = new Vector3(-147.5f, -0.5f, 0);
		IndicatorMiddlePosition = new Vector3(-1.5f, -0.5f, 0);
		IndicatorRightPosition = new Vector3(147.5f, -0.5f, 0);
	}//Awake

	void OnEnable() {
		// Unity calls OnEnable before dataReceiver can run on a new popup, so the flag skips that
		// first call. Only later re-enables ask for the party data to be refreshed with the stored
		// page.
		if (dataApplied) {
			transform.root.BroadcastMessage(MessageID.GuildUIMsg.RequestSelectPartyDataRefresh.ToString(), PPage, SendMessageOptions.DontRequireReceiver);
		}
	}

	//---------------------------------------------

	void Start() {
		// Announces Easy so the listeners agree with the indicator's initial slot.
		transform.root.BroadcastMessage(MessageID.WorldmapMsg.SetStageDifficultyLevelIndex.ToString(), Type_StageDifficultyLevelIndex.Easy);
		// XButtonTouched checks this lookup and only broadcasts SelectPopupOff when the object
		// exists.
		guildRoot = GameObject.Find("WorldMapFrame");
	}//Start

	private void EnableTweenEnd() {
		DifficultColliderOn();
	}//EnableTweenEnd

	void OnDisable() {
		transform.root.BroadcastMessage("effectCamOn", SendMessageOptions.DontRequireReceiver);
	}//OnDisable

	void CloseTweenEnd() {
		Destroy(gameObject);
	}//CloseTweenEnd

	//---------------------------------------------

	public void dataReceiver(SelectData SData) {
		// Both fields must be set before ApplyData, which reads DData. The flag is set afterwards,
		// so only later enables trigger the party refresh.
		DData = SData.Ddata;
		PPage = SData.Ppage;
		ApplyData();
		dataApplied = true;
	}//dataReceiver

	bool dataApplied;
	void ApplyData() {
		ClearTagManagement();
		WeaponTypeBonusPrint(Type_StageDifficultyLevel.Easy);
		PartyPageFrame.SetActive(true);
	}//ApplyData

	public void Touched_rewardList() {
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
	}

	/// <summary>
	/// Hides all three tags first, then shows each one whose difficulty is cleared, so no tag from
	/// earlier data stays visible.
	/// </summary>
	private void ClearTagManagement() {
		EasyClearTag.gameObject.SetActive(false);
		NormalClearTag.gameObject.SetActive(false);
		HardClearTag.gameObject.SetActive(false);

		if (DData.EasyDifficultInfo.IsClear) {
			EasyClearTag.gameObject.SetActive(true);
		}
		if (DData.NormalDifficultInfo.IsClear) {
			NormalClearTag.gameObject.SetActive(true);
		}
		if (DData.HardDifficultInfo.IsClear) {
			HardClearTag.gameObject.SetActive(true);
		}
	}//ClearTagManagement

	// Weapon-type bonus data
	private void WeaponTypeBonusPrint(Type_StageDifficultyLevel level) {
		// The default branch covers Easy and any unlisted level, so those show the Easy bonuses.
		DifficultData.DifficultInfo diff = null;
		switch(level) {
		case Type_StageDifficultyLevel.Normal:
			diff = DData.NormalDifficultInfo;
			break;
		case Type_StageDifficultyLevel.Hard:
			diff = DData.HardDifficultInfo;
			break;
		case Type_StageDifficultyLevel.VeryHard:
			diff = DData.VeryhardDifficultInfo;
			break;
		default:
			diff = DData.EasyDifficultInfo;
			break;
		}

		// The "0%" format multiplies by 100 and rounds to a whole number, so an amplifier of 1.25
		// shows as "125%".
		slashLabel.text = diff.SlashAmplifier.ToString("0%");
		assaultLabel.text = diff.AssaultAmplifier.ToString("0%");
		blowLabel.text = diff.BlowAmplifier.ToString("0%");
		bowLabel.text = diff.BowAmplifier.ToString("0%");
		magicLabel.text = diff.MagicAmplifier.ToString("0%");
		gunLabel.text = diff.GunAmplifier.ToString("0%");
		cureLabel.text = diff.CureAmplifier.ToString("0%");

		// Only bonuses strictly above 1 use the bold colour. For example, 1.0 shows in the normal
		// colour and 1.1 shows bold.
		slashLabel.color = diff.SlashAmplifier > 1 ? ModLabelBoldColor : ModLabelNormalColor;
		assaultLabel.color = diff.AssaultAmplifier > 1 ? ModLabelBoldColor : ModLabelNormalColor;
		blowLabel.color = diff.BlowAmplifier > 1 ? ModLabelBoldColor : ModLabelNormalColor;
		bowLabel.color = diff.BowAmplifier > 1 ? ModLabelBoldColor : ModLabelNormalColor;
		magicLabel.color = diff.MagicAmplifier > 1 ? ModLabelBoldColor : ModLabelNormalColor;
		gunLabel.color = diff.GunAmplifier > 1 ? ModLabelBoldColor : ModLabelNormalColor;
		cureLabel.color = diff.CureAmplifier > 1 ? ModLabelBoldColor : ModLabelNormalColor;
	}//WeaponTypeBonusPrint

	//---------------------------------------------

	public void EasyButtonTouched() {
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		// Touching the slot that is already selected only plays the sound.
		if (CurrentRingPosition != 1) {
			RingTweener.to = IndicatorLeftPosition;
			// Restarting the tween moves the ring from its from position, which TweenPositionEnd
			// set to the last slot reached, to the new slot.
			RingTweener.ResetToBeginning();
			RingTweener.PlayForward();
			RingTweenerColor.to = Color.green;
			RingTweenerColor.ResetToBeginning();
			RingTweenerColor.PlayForward();
			CurrentRingPosition = 1;
			transform.root.BroadcastMessage(MessageID.WorldmapMsg.SetStageDifficultyLevelIndex.ToString(), Type_StageDifficultyLevelIndex.Easy);
			// The buttons stay disabled during the move so another touch cannot retarget the ring
			// halfway. TweenPositionEnd turns them back on.
			DifficultColliderOff();
			WeaponTypeBonusPrint(Type_StageDifficultyLevel.Easy);
		}
	}//EasyButtonTouched

	public void NormalButtonTouched() {
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		if (CurrentRingPosition != 2) {
			RingTweener.to = IndicatorMiddlePosition;
			RingTweener.ResetToBeginning();
			RingTweener.PlayForward();
			RingTweenerColor.to = Color.yellow;
			RingTweenerColor.ResetToBeginning();
			RingTweenerColor.PlayForward();
			CurrentRingPosition = 2;
			transform.root.BroadcastMessage(MessageID.WorldmapMsg.SetStageDifficultyLevelIndex.ToString(), Type_StageDifficultyLevelIndex.Normal);
			DifficultColliderOff();
			WeaponTypeBonusPrint(Type_StageDifficultyLevel.Normal);
		}
	}//NormalButtonTouched

	public void HardButtonTouched() {
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		if (CurrentRingPosition != 3) {
			RingTweener.to = IndicatorRightPosition;
			RingTweener.ResetToBeginning();
			RingTweener.PlayForward();
			RingTweenerColor.to = Color.red;
			RingTweenerColor.ResetToBeginning();
			RingTweenerColor.PlayForward();
			CurrentRingPosition = 3;
			transform.root.BroadcastMessage(MessageID.WorldmapMsg.SetStageDifficultyLevelIndex.ToString(), Type_StageDifficultyLevelIndex.Hard);
			DifficultColliderOff();
			WeaponTypeBonusPrint(Type_StageDifficultyLevel.Hard);
		}
	}//HardButtonTouched

	/// <summary>
	/// Stores the slot just reached as the next tween's starting point and colour, then re-enables
	/// the buttons. A ring value outside 1 to 3 leaves them disabled.
	/// </summary>
	public void TweenPositionEnd() {
		switch (CurrentRingPosition) {
		case 1:
			RingTweener.from = IndicatorLeftPosition;
			RingTweenerColor.from = Color.green;
			DifficultColliderOn();
			break;
		case 2:
			RingTweener.from = IndicatorMiddlePosition;
			RingTweenerColor.from = Color.yellow;
			DifficultColliderOn();
			break;
		case 3:
			RingTweener.from = IndicatorRightPosition;
			RingTweenerColor.from = Color.red;
			DifficultColliderOn();
			break;
		}
	}//TweenPositionEnd

	//---------------------------------------------

	private void DifficultColliderOn() {
		EasyButton.GetComponent<BoxCollider>().enabled = true;
		NormalButton.GetComponent<BoxCollider>().enabled = true;
		HardButton.GetComponent<BoxCollider>().enabled = true;
	}

	private void DifficultColliderOff() {
		EasyButton.GetComponent<BoxCollider>().enabled = false;
		NormalButton.GetComponent<BoxCollider>().enabled = false;
		HardButton.GetComponent<BoxCollider>().enabled = false;
	}

	//---------------------------------------------

	public void goStage() {
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);

		if (PartyPageFrame.activeInHierarchy) {
			PartyPageFrame.GetComponent<SelectPopupPartyFrameScript>().SaveCurrentParty();
		}

		// Writes 0 to the replay-mode PlayerPrefs key before the stage starts.
		PlayerPrefs.SetInt("CurrentDialogueSceneIsReplayMode", 0);
		transform.root.BroadcastMessage(MessageID.WorldmapMsg.StartStage.ToString());
	}//goStage

	/// <summary>
	/// Two-step confirmation. A yes here shows a second yes/no popup with the gem cost, and a yes
	/// there makes BpCharge broadcast RestoreBattlePoint.
	/// </summary>
	private void BpPopup(bool yes) {
		if (yes) {
			Singleton<PopupManager>.Instance.ShowMessage("You want to restore the action point by consuming " +
				Singleton<UserManager>.Instance.GetConsts(UserManager.ConstType.BPChargeGemValue) + " Gem?",
				PopupTitle.None, PopupType.YesOrNo, BpCharge);
		}
	}//BpPopup

	private void BpCharge(bool yes) {
		if (yes) {
			transform.root.BroadcastMessage(MessageID.WorldmapMsg.RestoreBattlePoint.ToString(), SendMessageOptions.DontRequireReceiver);
		}
	}//BpCharge

	/// <summary>
	/// Loads the "GemStore" scene only on a yes answer.
	/// </summary>
	private void GoToGemstore(bool yes) {
		if (yes) {
			Singleton<SceneManager>.Instance.LoadScene("GemStore");
		}
	}//GoToGemstore

	public void XButtonTouched() {
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		
		if (PartyPageFrame.activeInHierarchy) {
			PartyPageFrame.GetComponent<SelectPopupPartyFrameScript>().SaveCurrentParty();
		}

		if(!(guildRoot == null)) {
			transform.root.BroadcastMessage("SelectPopupOff");
		}

		// Sends ClosePopup to the components on this popup's own object.
		SendMessage("ClosePopup");
	}//XButtonTouched

}//CharacterSelectPopupScript_guildBattle
