/*
 * Drives the stage-entry popup for daily and event dungeons. It receives a SelectData bundle and
 * shows the stage title, the attribute icon, the AP cost of each difficulty, the clear tags and
 * the weapon-type bonus percentages, and it lets the player pick one of four difficulties. The
 * choice is held in CurrentRingPosition (1 to 4) and shown by tweening an indicator ring; the
 * difficulty buttons' colliders stay off while the ring moves. Entering a stage runs goStage, then
 * BattlePointCheck, then optional capacity popups, then FeverCheck, then StageStart, with each
 * popup's answer passed on to the next step. Most contact with the rest of the scene goes through
 * BroadcastMessage from the root transform.
 */
using UnityEngine;
using System.Collections.Generic;
using JsonFx.Json;

public class CharacterSelectPopupScript_EventDungeon : MonoBehaviour
{
	public SelectData		sData;

	public DifficultData	DData;

	public PartyPage		PPage;
	public RewardPage		RPage;

	public UILabel			stageTitle;

	public UITexture		stageAttribute;

	public Texture			attributeFire;
	public Texture			attributeWater;
	public Texture			attributeWind;
	public Texture			attributeLight;
	public Texture			attributeDark;

	public GameObject		EasyButton;
	public GameObject		NormalButton;
	public GameObject		HardButton;
	public GameObject		ExtremeButton;

	public GameObject		EasyClearTag;
	public GameObject		NormalClearTag;
	public GameObject		HardClearTag;
	public GameObject		ExtremeClearTag;

	public UILabel			easyBPLabel;
	public UILabel			normalBPLabel;
	public UILabel			hardBPLabel;
	public UILabel			extremeBPLabel;

	/// <summary>
	/// Default AP costs, shown until SetEventStageData or ClearTagManagement replaces them;
	/// BattlePointCheck reads these fields rather than DData.
	/// </summary>
	private int				easyBP = 5;
	private int				normalBP = 10;
	private int				hardBP = 15;
	private int				extremeBP = 20;

	public GameObject		DifficultSelectIndicator;

	/// <summary>
	/// Tweens on the indicator, fetched in Awake; each difficulty handler sets their target, and
	/// TweenPositionEnd sets their start value for the next move.
	/// </summary>
	TweenPosition			RingTweener;
	TweenColor				RingTweenerColor;

	public Color			ModLabelNormalColor;
	public Color			ModLabelBoldColor;

	public UILabel			slashLabel;
	public UILabel			assaultLabel;
	public UILabel			blowLabel;
	public UILabel			bowLabel;
	public UILabel			magicLabel;
	public UILabel			gunLabel;
	public UILabel			cureLabel;

	/// <summary>
	/// Selected difficulty: 1 Easy, 2 Normal, 3 Hard, 4 Extreme (sent as VeryHard); this number is
	/// what StartDailyDungeon and EventDungeonStartData receive.
	/// </summary>
	public int				CurrentRingPosition;
	/// <summary>
	/// Filled in FeverCheck from DData for the chosen difficulty and compared with the user's
	/// LastStageBp.
	/// </summary>
	private int				CurrentStageBP;

	/// <summary>
	/// Ring positions under the four buttons, 115 units apart on x: -176.3, -61.3, 53.7, 168.7.
	/// </summary>
	private Vector3			IndicatorLeftPosition;
	private Vector3			IndicatorMiddlePosition;
	private Vector3			IndicatorRightPosition;
	private Vector3			IndicatorExtremePosition;

	private int				eventDungeonID;
	
	public		GameObject	startButton;
	
	public		GameObject	PartyPageFrame;

	private		GameObject	worldmapRoot;
	
	/// <summary>
	/// Set only after dataReceiver has applied data, so OnEnable skips the party refresh on the
	/// first enable.
	/// </summary>
	private		bool		dataApplied;


	private void Awake()
	{
		// The ring starts green on Easy, matching CurrentRingPosition 1 and the Easy index that
		// Start broadcasts.
		DifficultSelectIndicator.GetComponent<UITexture>().color = Color.green;
		RingTweener = DifficultSelectIndicator.GetComponent<TweenPosition>();
		RingTweenerColor = DifficultSelectIndicator.GetComponent<TweenColor>();

		CurrentRingPosition = 1;

		IndicatorLeftPosition = new Vector3(-176.3f, 0f, 0f);
		IndicatorMiddlePosition = new Vector3(-61.3f, 0f, 0f);
		IndicatorRightPosition = new Vector3(53.7f, 0f, 0f);
		IndicatorExtremePosition = new Vector3(168.7f, 0f, 0f);
	}

	private void OnEnable()
	{
		// On a later re-enable, asks listeners to refresh the party display with PPage; a missing
		// receiver is not an error.
		if(dataApplied)
		{
			transform.root.BroadcastMessage(MessageID.GuildUIMsg.RequestSelectPartyDataRefresh.ToString(), PPage, SendMessageOptions.DontRequireReceiver);
		}
	}

	private void Start ()
	{
		// Resets the world map's difficulty index to Easy so it agrees with the ring's starting
		// position.
		transform.root.BroadcastMessage(MessageID.WorldmapMsg.SetStageDifficultyLevelIndex.ToString(), Type_StageDifficultyLevelIndex.Easy, SendMessageOptions.DontRequireReceiver);

		// Used only as a null check in XButtonTouched to decide whether to broadcast
		// SelectPopupOff.
		worldmapRoot = GameObject.Find("WorldMapFrame");

		transform.root.BroadcastMessage("SelectPopupOn", SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Only switches the difficulty colliders on; the ring's own finish is handled by
	/// TweenPositionEnd.
	/// </summary>
	private void EnableTweenEnd()
	{
		DifficultColliderOn();
	}

	/// <summary>
	/// Applies only to daily dungeons. The list must hold at least four entries, in the order Easy,
	/// Normal, Hard, Extreme; for example [5,10,15,20] gives the labels "AP.5" to "AP.20". Other
	/// dungeon types ignore the list.
	/// </summary>
	public void SetEventStageData(List<int> APs)
	{
		if(sData.DungeonType == Type_Dungeon.DailyDungeon)
		{
			easyBP		= APs[0];
			normalBP	= APs[1];
			hardBP		= APs[2];
			extremeBP	= APs[3];

			easyBPLabel.text = "AP." + easyBP.ToString();
			normalBPLabel.text = "AP." + normalBP.ToString();
			hardBPLabel.text = "AP." + hardBP.ToString();
			extremeBPLabel.text = "AP." + extremeBP.ToString();
		}
	}

	private void OnDisable()
	{
		// Any effectCamOn receiver under the root, such as EffectCamOnOff, reactivates its camera
		// when this popup is disabled.
		transform.root.BroadcastMessage("effectCamOn", SendMessageOptions.DontRequireReceiver);
	}

	private void CloseTweenEnd()
	{
		// Destroys the whole popup object, children included.
		Destroy(gameObject);
	}

	public void dataReceiver(SelectData SData)
	{
		// The sub-objects are copied out before ApplyData, which reads DData. dataApplied is set
		// only after ApplyData returns.
		sData = SData;
		DData = SData.Ddata;
		PPage = SData.Ppage;
		RPage = SData.Rpage;
		
		ApplyData();

		dataApplied = true;
	}

	private void ApplyData()
	{
		stageTitle.text = DData.stageName;
		
		// Runs before the bonus labels and attribute icon are set; it may broadcast a request for
		// the AP costs.
		ClearTagManagement();

		// Easy bonuses are shown first because the ring starts on Easy. An attribute outside the
		// five cases keeps the icon's previous texture.
		WeaponTypeBonusPrint(Type_StageDifficultyLevel.Easy);
		switch (DData.Attribute)
		{
		case Type_Attribute.Fire:
			stageAttribute.mainTexture = attributeFire;
			break;
		case Type_Attribute.Water:
			stageAttribute.mainTexture = attributeWater;
			break;
		case Type_Attribute.Wind:
			stageAttribute.mainTexture = attributeWind;
			break;
		case Type_Attribute.Light:
			stageAttribute.mainTexture = attributeLight;
			break;
		case Type_Attribute.Dark:
			stageAttribute.mainTexture = attributeDark;
			break;
		}
		
		PartyPageFrame.SetActive(true);
	}
	
	private void SetRewardPopupData(RewardPage data)
	{
		RPage = data;
	}
	
	public void Touched_rewardList()
	{
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);

		// Each tap creates a new reward popup as a child; when RPage is null the popup still
		// appears but without a list.
		GameObject go = Instantiate(Resources.Load<GameObject>("UI/Prefab/RewardPageFrame")) as GameObject;
		go.transform.parent = transform;
		// Reparenting keeps the world scale, so the local scale is reset to one under this popup.
		go.transform.localScale = Vector3.one;
		
		if(RPage != null)
		{
			go.GetComponent<rewardPopup>().SetRewardList(RPage);
		}
		else
		{
			Debug.Log("Reward data is null");
		}
	}
	
	private void ClearTagManagement()
	{
		// All tags are hidden first, so only the difficulties cleared in the current DData end up
		// tagged.
		EasyClearTag.gameObject.SetActive(false);
		NormalClearTag.gameObject.SetActive(false);
		HardClearTag.gameObject.SetActive(false);
		ExtremeClearTag.gameObject.SetActive(false);
		
		if(DData.EasyDifficultInfo.IsClear)		{ EasyClearTag.gameObject.SetActive(true); }
		if(DData.NormalDifficultInfo.IsClear)	{ NormalClearTag.gameObject.SetActive(true); }
		if(DData.HardDifficultInfo.IsClear)		{ HardClearTag.gameObject.SetActive(true); }
		if(DData.VeryhardDifficultInfo.IsClear)	{ ExtremeClearTag.gameObject.SetActive(true); }
		
		// Costs come from DData only when the Easy, Normal and Hard Bp values are all nonzero;
		// Extreme is optional and keeps its earlier value when its Bp is 0.
		if(DData.EasyDifficultInfo.Bp != 0 && DData.NormalDifficultInfo.Bp != 0 && DData.HardDifficultInfo.Bp != 0) 
		{
			easyBP		= DData.EasyDifficultInfo.Bp;
			normalBP	= DData.NormalDifficultInfo.Bp;
			hardBP		= DData.HardDifficultInfo.Bp;

			easyBPLabel.text = "AP." + easyBP.ToString();
			normalBPLabel.text = "AP." + normalBP.ToString();
			hardBPLabel.text = "AP." + hardBP.ToString();

			if(DData.VeryhardDifficultInfo.Bp != 0) 
			{
				extremeBP = DData.VeryhardDifficultInfo.Bp;
				extremeBPLabel.text = "AP." + extremeBP.ToString();
			}
		}
		else
		{
			// Otherwise this object is broadcast with GetEventStageData and the defaults stay;
			// this broadcast requires a receiver.
			transform.root.BroadcastMessage("GetEventStageData", gameObject);
		}
	}
	
	private void WeaponTypeBonusPrint(Type_StageDifficultyLevel level)
	{
		DifficultData.DifficultInfo tempInfo;
		
		// Any level other than Normal, Hard or VeryHard falls back to Easy.
		switch (level)
		{
		case Type_StageDifficultyLevel.Normal:
			tempInfo = DData.NormalDifficultInfo;
			break;
			
		case Type_StageDifficultyLevel.Hard:
			tempInfo = DData.HardDifficultInfo;
			break;
			
		case Type_StageDifficultyLevel.VeryHard:
			tempInfo = DData.VeryhardDifficultInfo;
			break;

		default:
			tempInfo = DData.EasyDifficultInfo;
			break;
		}
		
		// The amplifiers are multipliers shown as percentages: 1.0 shows "100%" and 1.25 shows
		// "125%".
		slashLabel.text = tempInfo.SlashAmplifier.ToString("0%");
		assaultLabel.text = tempInfo.AssaultAmplifier.ToString("0%");
		blowLabel.text = tempInfo.BlowAmplifier.ToString("0%");
		bowLabel.text = tempInfo.BowAmplifier.ToString("0%");
		magicLabel.text = tempInfo.MagicAmplifier.ToString("0%");
		gunLabel.text = tempInfo.GunAmplifier.ToString("0%");
		cureLabel.text = tempInfo.CureAmplifier.ToString("0%");
		
		// Only values above 1 use the bold colour, so 1.25 is bold while 1.0 and 0.8 use the
		// normal colour.
		slashLabel.color = (tempInfo.SlashAmplifier > 1) ? ModLabelBoldColor : ModLabelNormalColor;
		assaultLabel.color = (tempInfo.AssaultAmplifier > 1) ? ModLabelBoldColor : ModLabelNormalColor;
		blowLabel.color = (tempInfo.BlowAmplifier > 1) ? ModLabelBoldColor : ModLabelNormalColor;
		bowLabel.color = (tempInfo.BowAmplifier > 1) ? ModLabelBoldColor : ModLabelNormalColor;
		magicLabel.color = (tempInfo.MagicAmplifier > 1) ? ModLabelBoldColor : ModLabelNormalColor;
		gunLabel.color = (tempInfo.GunAmplifier > 1) ? ModLabelBoldColor : ModLabelNormalColor;
		cureLabel.color = (tempInfo.CureAmplifier > 1) ? ModLabelBoldColor : ModLabelNormalColor;
	}
		
	public void EasyButtonTouched()
	{
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);

		// Tapping the difficulty that is already selected only plays the sound. The Normal, Hard
		// and Extreme handlers repeat this pattern with their own position, colour and index.
		if(CurrentRingPosition != 1)
		{
			RingTweener.to = IndicatorLeftPosition;
			// ResetToBeginning restarts the tween from its start value, which TweenPositionEnd
			// keeps at the last settled position.
			RingTweener.ResetToBeginning();
			RingTweener.PlayForward();
			RingTweenerColor.to = Color.green;
			RingTweenerColor.ResetToBeginning();
			RingTweenerColor.PlayForward();
			CurrentRingPosition = 1;
			
			transform.root.BroadcastMessage(MessageID.WorldmapMsg.SetStageDifficultyLevelIndex_eventDungeon.ToString(), Type_StageDifficultyLevelIndex.Easy);
			
			// The colliders stay off until TweenPositionEnd, so a second tap cannot retarget a
			// ring that is still moving.
			DifficultColliderOff();

			WeaponTypeBonusPrint(Type_StageDifficultyLevel.Easy);
		}
	}

	public void NormalButtonTouched()
	{
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);

		if(CurrentRingPosition != 2)
		{
			// Middle position, yellow, ring position 2, Normal index.
			RingTweener.to = IndicatorMiddlePosition;
			RingTweener.ResetToBeginning();
			RingTweener.PlayForward();
			RingTweenerColor.to = Color.yellow;
			RingTweenerColor.ResetToBeginning();
			RingTweenerColor.PlayForward();
			CurrentRingPosition = 2;
			
			transform.root.BroadcastMessage(MessageID.WorldmapMsg.SetStageDifficultyLevelIndex_eventDungeon.ToString(), Type_StageDifficultyLevelIndex.Normal);
			
			DifficultColliderOff();
			
			WeaponTypeBonusPrint(Type_StageDifficultyLevel.Normal);
		}
	}
	
	public void HardButtonTouched()
	{
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);

		if(CurrentRingPosition != 3)
		{
			// Right position, red, ring position 3, Hard index.
			RingTweener.to = IndicatorRightPosition;
			RingTweener.ResetToBeginning();
			RingTweener.PlayForward();
			RingTweenerColor.to = Color.red;
			RingTweenerColor.ResetToBeginning();
			RingTweenerColor.PlayForward();
			CurrentRingPosition = 3;
			
			transform.root.BroadcastMessage(MessageID.WorldmapMsg.SetStageDifficultyLevelIndex_eventDungeon.ToString(), Type_StageDifficultyLevelIndex.Hard);
			
			DifficultColliderOff();

			WeaponTypeBonusPrint(Type_StageDifficultyLevel.Hard);
		}
	}
	
	public void ExtremeButtonTouched()
	{
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		
		if(CurrentRingPosition != 4)
		{
			// Far-right position, magenta, ring position 4; it maps to VeryHard in both the
			// broadcast and the bonus labels.
			RingTweener.to = IndicatorExtremePosition;
			RingTweener.ResetToBeginning();
			RingTweener.PlayForward();
			RingTweenerColor.to = Color.magenta;
			RingTweenerColor.ResetToBeginning();
			RingTweenerColor.PlayForward();
			CurrentRingPosition = 4;
			
			transform.root.BroadcastMessage(MessageID.WorldmapMsg.SetStageDifficultyLevelIndex_eventDungeon.ToString(), Type_StageDifficultyLevelIndex.VeryHard);
			
			DifficultColliderOff();
			
			WeaponTypeBonusPrint(Type_StageDifficultyLevel.VeryHard);
		}
	}

	public void TweenPositionEnd()
	{
		// Stores the settled position and colour as the next tween's start and switches the
		// colliders back on; a position outside 1 to 4 leaves them off.
		switch (CurrentRingPosition)
		{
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
		case 4:
			RingTweener.from = IndicatorExtremePosition;
			RingTweenerColor.from = Color.magenta;
			DifficultColliderOn();
			break;
		}
	}

	private void DifficultColliderOn()
	{
		EasyButton.GetComponent<BoxCollider>().enabled = true;
		NormalButton.GetComponent<BoxCollider>().enabled = true;
		HardButton.GetComponent<BoxCollider>().enabled = true;
		ExtremeButton.GetComponent<BoxCollider>().enabled = true;
	}

	private void DifficultColliderOff()
	{
		EasyButton.GetComponent<BoxCollider>().enabled = false;
		NormalButton.GetComponent<BoxCollider>().enabled = false;
		HardButton.GetComponent<BoxCollider>().enabled = false;
		ExtremeButton.GetComponent<BoxCollider>().enabled = false;
	}
	
	public void goStage()
	{
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);

		// The party is saved before the AP check, so it is saved even when entry is refused.
		if(PartyPageFrame.activeInHierarchy)
		{
			PartyPageFrame.GetComponent<SelectPopupPartyFrameScript>().SaveCurrentParty();
		}
		
		if(BattlePointCheck())
		{
			// Only a count of exactly 100 shows a warning. The player's answer goes to FeverCheck,
			// which goes on only on yes.
			if(Singleton<UserManager>.Instance.GetRuneList().Count == 100)
			{
				Singleton<PopupManager>.Instance.ShowMessage(PopupNumber.StageEnter_MaximumRuneNumber, FeverCheck);
			}
			else if(Singleton<UserManager>.Instance.GetPetList().Count == 100)
			{
				Singleton<PopupManager>.Instance.ShowMessage(PopupNumber.StageEnter_MaximumPetNumber, FeverCheck);
			}
			else
			{
				FeverCheck(true);
			}
		}
	}
	
	private void FeverCheck(bool yes = true)
	{
		if(yes)
		{
			// This cost comes from DData, not from the easyBP to extremeBP fields that
			// BattlePointCheck uses.
			switch (CurrentRingPosition)
			{
			case 1:
				CurrentStageBP = DData.EasyDifficultInfo.Bp;
				break;
			case 2:
				CurrentStageBP = DData.NormalDifficultInfo.Bp;
				break;
			case 3:
				CurrentStageBP = DData.HardDifficultInfo.Bp;
				break;
			case 4:
				CurrentStageBP = DData.VeryhardDifficultInfo.Bp;
				break;
			}
			
			// Asks for confirmation when ContinuousFeverCount is above 0 and this stage's Bp
			// differs from LastStageBp. For example, with LastStageBp 10 a 15-AP stage shows the
			// popup, while a 10-AP stage starts at once.
			if(Singleton<UserManager>.Instance.UserData.ContinuousFeverCount > 0 && Singleton<UserManager>.Instance.UserData.LastStageBp != CurrentStageBP)
			{
				Singleton<PopupManager>.Instance.ShowMessage(PopupNumber.StageEnter_Fever, StageStart);
			}
			else
			{
				StageStart(true);
			}
		}
	}
	
	private void StageStart(bool yes = true)
	{
		if(yes)
		{
			// Both branches reset the replay flag to 0 first. Daily dungeons send only the ring
			// position; event dungeons wrap it with eventDungeonID. Other dungeon types do
			// nothing.
			if(sData.DungeonType == Type_Dungeon.DailyDungeon)
			{
				PlayerPrefs.SetInt("CurrentDialogueSceneIsReplayMode", 0);
				transform.root.BroadcastMessage(MessageID.WorldmapMsg.StartDailyDungeon.ToString(), CurrentRingPosition);
			}
			else if(sData.DungeonType == Type_Dungeon.EventDungeon)
			{
				PlayerPrefs.SetInt("CurrentDialogueSceneIsReplayMode", 0);
				EventDungeonStartData tempData = new EventDungeonStartData();
				tempData.TargetDifficult = CurrentRingPosition;
				tempData.EventDungeonId = eventDungeonID;

				transform.root.BroadcastMessage(MessageID.WorldmapMsg.StartEventDungeon.ToString(), tempData);
			}
		}
	}
	
	private void BpPopup(bool yes)
	{
		if(yes)
		{
			// Shows the BPChargeGemValue constant in a yes/no prompt and passes the answer to
			// BpCharge.
			Singleton<PopupManager>.Instance.ShowMessage("You want to restore the action point by consuming " + Singleton<UserManager>.Instance.GetConsts(UserManager.ConstType.BPChargeGemValue).ToString() + " Gem?", PopupTitle.None, PopupType.YesOrNo, BpCharge);
		}
	}
	
	private void BpCharge(bool yes)
	{
		if(yes)
		{
			// Only a yes answer broadcasts the restore; a missing receiver is not an error.
			transform.root.BroadcastMessage(MessageID.WorldmapMsg.RestoreBattlePoint.ToString(), SendMessageOptions.DontRequireReceiver);
		}
	}
	
	private void GoToGemstore(bool yes)
	{
		if(yes)
		{
			// Only a yes answer leaves for the gem store scene.
			Singleton<SceneManager>.Instance.LoadScene("GemStore");
		}
	}
	
	private bool BattlePointCheck()
	{
		int RequireEp = 0;

		// A ring position outside 1 to 4 leaves the requirement at 0, which passes both checks
		// below.
		switch (CurrentRingPosition)
		{
		case 1:
			RequireEp = easyBP;
			break;
		case 2:
			RequireEp = normalBP;
			break;
		case 3:
			RequireEp = hardBP;
			break;
		case 4:
			RequireEp = extremeBP;
			break;
		}

		// When the cost exceeds even the maximum AP, charging cannot help, so entry is refused
		// with a notice.
		if(Singleton<UserManager>.Instance.UserData.MaxBp < RequireEp)
		{
			Singleton<PopupManager>.Instance.ShowMessage(PopupNumber.StageEnter_NotEnoughMaxAp);
			return false;
		}
		// When current AP is short, fewer than 10 diamonds leads to a gem-store offer; otherwise a
		// charge is offered. For example, a cost of 15 with Bp 12 and 50 diamonds offers the
		// charge. Either way the method returns false, so entry needs another tap.
		if(Singleton<UserManager>.Instance.UserData.Bp < RequireEp)
		{
			if(Singleton<UserManager>.Instance.UserData.Diamond < 10)
			{
				Singleton<PopupManager>.Instance.ShowMessage(PopupNumber.Stage_GemAPCannotChargeEnough, GoToGemstore);
			}
			else
			{
				Singleton<PopupManager>.Instance.ShowMessage(PopupNumber.StageEnter_NotEnoughAp, BpCharge, Singleton<UserManager>.Instance.GetConsts(UserManager.ConstType.BPChargeGemValue));
			}
			return false;
		}
		return true;
	}

	public void XButtonTouched()
	{
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);

		// The party is saved here as in goStage, so closing keeps the party edits.
		if(PartyPageFrame.activeInHierarchy)
		{
			PartyPageFrame.GetComponent<SelectPopupPartyFrameScript>().SaveCurrentParty();
		}
		
		// SelectPopupOff is sent only when WorldMapFrame was found in Start; ClosePopup goes to
		// components on this object and requires a receiver.
		if(worldmapRoot != null)
		{
			transform.root.BroadcastMessage("SelectPopupOff");
		}
		SendMessage("ClosePopup");
	}
}

/// <summary>
/// Holds the stage's attribute and name plus four DifficultInfo entries, all allocated at
/// construction, so readers need no null checks unless an entry is replaced with null.
/// </summary>
public class DifficultData
{
	public Type_Attribute Attribute;

	public string	stageName;

	public DifficultInfo EasyDifficultInfo	= new DifficultInfo();
	public DifficultInfo NormalDifficultInfo		= new DifficultInfo();
	public DifficultInfo HardDifficultInfo		= new DifficultInfo();
	public DifficultInfo VeryhardDifficultInfo		= new DifficultInfo();

	public class DifficultInfo
	{
		/// <summary>
		/// Bp 0 counts as unset: ClearTagManagement then broadcasts GetEventStageData. Each
		/// amplifier defaults to 1.0, which shows "100%" in the normal colour.
		/// </summary>
		public int			Bp				= 0;

		public float		SlashAmplifier	= 1.0f;
		public float		AssaultAmplifier= 1.0f;
		public float		BlowAmplifier	= 1.0f;
		public float		BowAmplifier	= 1.0f;
		public float		GunAmplifier	= 1.0f;
		public float		MagicAmplifier	= 1.0f;
		public float		CureAmplifier	= 1.0f;

		public bool			IsClear			= false;
	}
}

/// <summary>
/// These lists are handed to rewardPopup.SetRewardList and are not created here, so they start as
/// null.
/// </summary>
public class RewardPage
{
	public List<int>	rewardCard;		// 카드
	public List<int>	rewardRune;		// 룬
	public List<int>	rewardUpgradeStone;	// 강화석
}

public class PartyPage
{
	/// <summary>
	/// Sent with RequestSelectPartyDataRefresh when the popup is re-enabled.
	/// </summary>
	public	List<PartyData>	PartyPageList;
}

public class PartyData
{
	/// <summary>
	/// Slots are indexed by SelectPopupMemberScript; a null entry is shown as an empty slot on
	/// refresh.
	/// </summary>
	public List<PartyMember>	PartyMemberList;
	public int					bonusMP;
}

public class PartyMember
{
	public	string			illustId;
	public	Type_Attribute	attribute;	
	public	Type_Job		job;		
	public	int				level;
	/// <summary>
	/// Selects the frame texture (1 to 5) and how many stars are lit.
	/// </summary>
	public	int				grade;	
	public	int				hp;		
	public	int				attack;	
}
