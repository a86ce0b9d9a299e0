/*
 * Drives the stage-entry popup. dataReceiver takes a SelectData, and ApplyData fills the title,
 * attribute icon, clear tags, AP costs and per-weapon bonuses. The three difficulty buttons slide
 * a tweened ring indicator, then refresh the sweep button and bonus labels for the chosen level.
 * CurrentRingPosition (1 Easy, 2 Normal, 3 Hard) is the shared state that the AP check, fever
 * check and tween-end handler all read. Entering a stage runs goStage, BattlePointCheck, optional
 * rune/pet-limit and fever confirmations, and finally broadcasts StartStage on the scene root,
 * which is how most of this class talks to the rest of the scene.
 */
using UnityEngine;
using System.Collections;

public class CharacterSelectPopupScript : MonoBehaviour {
	public DifficultData	DData;
	public PartyPage		PPage;
	public RewardPage		RPage;

	public UILabel		StageNameTitle;

	public UITexture		stageAttribute;
	public Texture		attributeFire;
	public Texture		attributeWater;
	public Texture		attributeWind;
	public Texture		attributeLight;
	public Texture		attributeDark;

	public GameObject		EasyButton;
	public GameObject		NormalButton;
	public GameObject		HardButton;

	public GameObject		EasyClearTag;
	public GameObject		NormalClearTag;
	public GameObject		HardClearTag;

	public GameObject		DifficultSelectIndicator;
	public UILabel			easyBp;
	public UILabel			normalBp;
	public UILabel			hardBp;
	
	/// <summary>
	/// Tweens found on DifficultSelectIndicator in Awake; their to/from values are rewritten on
	/// each difficulty change so the ring slides and recolors from the current slot to the new one.
	/// </summary>
	TweenPosition	RingTweener;
	TweenColor		RingTweenerColor;

	public Color			ModLabelNormalColor;
	public Color			ModLabelBoldColor;
	public UILabel			slashLabel;
	public UILabel			assaultLabel;
	public UILabel			blowLabel;
	public UILabel			bowLabel;
	public UILabel			magicLabel;
	public UILabel			gunLabel;
	public UILabel			cureLabel;

	public UITexture		sweepButton;
	public Texture			sweepButton_normal;
	public Texture			sweepButton_disable;

	/// <summary>
	/// True only when the shown difficulty has been cleared; set by CheckSweepButton and read by
	/// SweepTouched.
	/// </summary>
	bool					_enableSweep = false;

	/// <summary>
	/// Selected difficulty slot: 1 Easy, 2 Normal, 3 Hard. FeverCheck also maps 4 to VeryHard, and
	/// BattlePointCheck treats any other value as a cost of 0.
	/// </summary>
	public int	CurrentRingPosition;
	/// <summary>
	/// AP cost of the selected difficulty, filled by FeverCheck and compared with the user's last
	/// stage cost.
	/// </summary>
	int			CurrentStageBP;
	
	Vector3	IndicatorLeftPosition;
	Vector3	IndicatorMiddlePosition;
	Vector3	IndicatorRightPosition;

	public GameObject		startButton;

	public GameObject		 PartyPageFrame;

	GameObject worldmapRoot;
	WorldmapScene worldMapScene;

	/// <summary>
	/// While false, SweepTouched suppresses the locked-sweep toast.
	/// </summary>
	bool	sweepToast = true;

	void Awake()
	{
		// Starts the ring in the Easy state, green in slot 1.
		DifficultSelectIndicator.GetComponent<UITexture>().color		= Color.green;
		RingTweener				= DifficultSelectIndicator.GetComponent<TweenPosition>();
		RingTweenerColor		= DifficultSelectIndicator.GetComponent<TweenColor>();
		CurrentRingPosition		= 1;
		// Ring x positions for the three buttons are -147.5, -1.5 and 147.5, all at y -0.5.
		IndicatorLeftPosition	= new Vector3( -147.5f+0.0f,		-0.5f, 0.0f );
		IndicatorMiddlePosition	= new Vector3( 0.0f-1.5f,			-0.5f, 0.0f );
		IndicatorRightPosition	= new Vector3( 147.5f-0.0f,			-0.5f, 0.0f );
		worldMapScene = GameObject.Find("WorldmapScene").GetComponent<WorldmapScene>();
	}

	void Start()
	{
		// Tells the rest of the scene that Easy is selected, matching the ring state set in Awake.
		transform.root.BroadcastMessage(MessageID.WorldmapMsg.SetStageDifficultyLevelIndex.ToString(), Type_StageDifficultyLevelIndex.Easy);
		// Cached so XButtonTouched can tell whether the world map is present.
		worldmapRoot = GameObject.Find("WorldMapFrame");

		transform.root.BroadcastMessage("SelectPopupOn");
	}

	void EnableTweenEnd()
	{
		DifficultColliderOn();
	}

	void OnDisable()
	{
		// DontRequireReceiver keeps the broadcast from raising an error when nothing in the
		// hierarchy handles effectCamOn.
		transform.root.BroadcastMessage("effectCamOn", SendMessageOptions.DontRequireReceiver);
	}

	void CloseTweenEnd()
	{
		Destroy(gameObject);
	}

	/// <summary>
	/// Entry point for the stage data. If an event-dungeon popup clone already exists, it is
	/// destroyed and replaced by a fresh instance under worldMapCenter, which receives the same
	/// SelectData, and this popup is queued for destruction. Destroy takes effect at the end of the
	/// frame, so the assignments and ApplyData below still run on this object.
	/// </summary>
	public void dataReceiver( SelectData SData )
	{
		GameObject instantiateObj = GameObject.Find("CharacterSelectPopup_eventDungeon(Clone)");
		if(instantiateObj != null)
		{
			Destroy(instantiateObj);

			Transform parent = GameObject.Find("worldMapCenter").transform;
			if(parent != null)
			{
				instantiateObj = Instantiate(Resources.Load<GameObject>("UI/Prefab/CharacterSelectPopup_eventDungeon")) as GameObject;
				instantiateObj.transform.parent = parent;
				instantiateObj.transform.localPosition = new Vector3(0, 0, 0);
				instantiateObj.transform.localScale = Vector3.one;

				if(instantiateObj != null && instantiateObj.activeInHierarchy)
				{
					instantiateObj.SendMessage ("dataReceiver", SData );
				}

				Destroy (this.gameObject);
			}
		}

		DData							= SData.Ddata;
		PPage							= SData.Ppage;
		RPage							= SData.Rpage;

		ApplyData();
	}

	/// <summary>
	/// Fills every view from DData with Easy as the shown difficulty, matching CurrentRingPosition
	/// 1. An attribute outside the five cases leaves the icon texture unchanged.
	/// </summary>
	void ApplyData()
	{
		StageNameTitle.text					= DData.stageName;

		ClearTagManagement();
		CheckSweepButton( Type_StageDifficultyLevel.Easy );
		WeaponTypeBonusPrint( Type_StageDifficultyLevel.Easy );
		BpPrint();

		switch(DData.Attribute)
		{
		case Type_Attribute.Fire:
			stageAttribute.mainTexture	= attributeFire;
			break;
		case Type_Attribute.Water:
			stageAttribute.mainTexture	= attributeWater;
			break;
		case Type_Attribute.Wind:
			stageAttribute.mainTexture	= attributeWind;
			break;
		case Type_Attribute.Light:
			stageAttribute.mainTexture	= attributeLight;
			break;
		case Type_Attribute.Dark:
			stageAttribute.mainTexture	= attributeDark;
			break;
		}

		PartyPageFrame.SetActive(true);
	}

	void SetRewardPopupData(RewardPage data) 	{
		RPage = data;
	}

	/// <summary>
	/// Creates a RewardPageFrame as a child of this popup and hands it RPage; with no reward data
	/// the frame is still created but SetRewardList is not called.
	/// </summary>
	public void Touched_rewardList()	
	{
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		GameObject rewardPageFrame = Instantiate(Resources.Load<GameObject>("UI/Prefab/RewardPageFrame")) as GameObject;
		rewardPageFrame.transform.parent 				= transform;
		rewardPageFrame.transform.localScale 			= Vector3.one;
		if(RPage != null) rewardPageFrame.GetComponent<rewardPopup>().SetRewardList(RPage);
		else Debug.Log("Reward data is null");
	}

	/// <summary>
	/// Hides all three tags first, then shows only those whose difficulty is cleared.
	/// </summary>
	void ClearTagManagement()
	{
		EasyClearTag.gameObject.SetActive(false);
		NormalClearTag.gameObject.SetActive(false);
		HardClearTag.gameObject.SetActive(false);

		if( DData.EasyDifficultInfo.IsClear)	{	EasyClearTag.gameObject.SetActive(true);	}
		if( DData.NormalDifficultInfo.IsClear)	{	NormalClearTag.gameObject.SetActive(true);	}
		if( DData.HardDifficultInfo.IsClear)	{	HardClearTag.gameObject.SetActive(true);	}
	}

	/// <summary>
	/// Starts from the enabled state and disables sweep only when the given level is not cleared;
	/// VeryHard or any other level leaves it enabled.
	/// </summary>
	void CheckSweepButton(Type_StageDifficultyLevel level)
	{
		sweepButton.mainTexture = sweepButton_normal;
		_enableSweep = true;

		switch( level )
		{
		case Type_StageDifficultyLevel.Easy:
			if( DData.EasyDifficultInfo.IsClear == false )
			{
				sweepButton.mainTexture = sweepButton_disable;
				_enableSweep = false;
			}
			break;
		case Type_StageDifficultyLevel.Normal:
			if( DData.NormalDifficultInfo.IsClear == false )
			{
				sweepButton.mainTexture = sweepButton_disable;
				_enableSweep = false;
			}
			break;
		case Type_StageDifficultyLevel.Hard:
			if( DData.HardDifficultInfo.IsClear == false )
			{
				sweepButton.mainTexture = sweepButton_disable;
				_enableSweep = false;
			}
			break;
		}
	}

	/// <summary>
	/// Shows the seven weapon-type amplifiers for a level. The "0%" format multiplies by 100 and
	/// rounds, so 1.25 prints as 125% and 1.0 as 100%. Only values above 1.0 get the bold color.
	/// Any level not listed falls back to Easy.
	/// </summary>
	void WeaponTypeBonusPrint(Type_StageDifficultyLevel level)
	{
		DifficultData.DifficultInfo	diffInfo	= null;

		switch( level )
		{
		case Type_StageDifficultyLevel.Normal:			diffInfo	= DData.NormalDifficultInfo;		break;
		case Type_StageDifficultyLevel.Hard:			diffInfo	= DData.HardDifficultInfo;		break;
		case Type_StageDifficultyLevel.VeryHard:		diffInfo	= DData.VeryhardDifficultInfo;	break;
		default:										diffInfo	= DData.EasyDifficultInfo;		break;
		}

		slashLabel.text			= diffInfo.SlashAmplifier.ToString( "0%" );
		assaultLabel.text		= diffInfo.AssaultAmplifier.ToString( "0%" );
		blowLabel.text			= diffInfo.BlowAmplifier.ToString( "0%" );
		bowLabel.text			= diffInfo.BowAmplifier.ToString( "0%" );
		magicLabel.text			= diffInfo.MagicAmplifier.ToString( "0%" );
		gunLabel.text			= diffInfo.GunAmplifier.ToString( "0%" );
		cureLabel.text			= diffInfo.CureAmplifier.ToString( "0%" );

		slashLabel.color		= (diffInfo.SlashAmplifier		> 1.0f)?	ModLabelBoldColor	:	ModLabelNormalColor;
		assaultLabel.color		= (diffInfo.AssaultAmplifier	> 1.0f)?	ModLabelBoldColor	:	ModLabelNormalColor;
		blowLabel.color			= (diffInfo.BlowAmplifier		> 1.0f)?	ModLabelBoldColor	:	ModLabelNormalColor;
		bowLabel.color			= (diffInfo.BowAmplifier		> 1.0f)?	ModLabelBoldColor	:	ModLabelNormalColor;
		magicLabel.color		= (diffInfo.MagicAmplifier		> 1.0f)?	ModLabelBoldColor	:	ModLabelNormalColor; 
		gunLabel.color			= (diffInfo.GunAmplifier		> 1.0f)?	ModLabelBoldColor	:	ModLabelNormalColor;
		cureLabel.color			= (diffInfo.CureAmplifier		> 1.0f)?	ModLabelBoldColor	:	ModLabelNormalColor;
	}

	void BpPrint()
	{
		// Each cost is shown as AP. followed by the value, for example AP.12.
		easyBp.text		= "AP." + DData.EasyDifficultInfo.Bp.ToString();
		normalBp.text	= "AP." + DData.NormalDifficultInfo.Bp.ToString();
		hardBp.text		= "AP." + DData.HardDifficultInfo.Bp.ToString();
	}

	/// <summary>
	/// A cleared level broadcasts Sweep only after the AP check passes; a locked level shows a
	/// toast at most once per 2.6 seconds.
	/// </summary>
	public void SweepTouched()
	{
		if( _enableSweep )
		{
			if( BattlePointCheck() )
			{
				transform.root.BroadcastMessage(MessageID.WorldmapMsg.Sweep.ToString());
			}
		}
		else
		{
			if( sweepToast )
			{
				Singleton<PopupManager>.Instance.ShowToast("Need to complete this Stage once before Sweep is unlocked.");
				StartCoroutine("sweepToastTimeChecker");
			}
		}
	}

	/// <summary>
	/// Started by name from SweepTouched; holds sweepToast false for 2.6 seconds, then allows the
	/// toast again.
	/// </summary>
	IEnumerator sweepToastTimeChecker()
	{
		sweepToast = false;
		yield return new WaitForSeconds(2.6f);
		sweepToast = true;
	}

	/// <summary>
	/// Each difficulty handler does nothing if its slot is already selected. Otherwise it aims the
	/// ring tween at the slot's position and color, updates CurrentRingPosition and broadcasts the
	/// new difficulty index. It then disables all three buttons until TweenPositionEnd re-enables
	/// them, so a second tap cannot start an overlapping tween.
	/// </summary>
	public void EasyButtonTouched()
	{
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);

		if( CurrentRingPosition != 1 )
		{
			RingTweener.to			= IndicatorLeftPosition;
			// ResetToBeginning before PlayForward restarts the tween from its from value even if
			// it has already run.
			RingTweener.ResetToBeginning();
			RingTweener.PlayForward();

			RingTweenerColor.to		= Color.green;
			RingTweenerColor.ResetToBeginning();
			RingTweenerColor.PlayForward();

			CurrentRingPosition		= 1;

			transform.root.BroadcastMessage(MessageID.WorldmapMsg.SetStageDifficultyLevelIndex.ToString(), Type_StageDifficultyLevelIndex.Easy);
			
			DifficultColliderOff();

			CheckSweepButton( Type_StageDifficultyLevel.Easy );
			WeaponTypeBonusPrint( Type_StageDifficultyLevel.Easy );
		}
	}

	public void NormalButtonTouched()
	{
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);

		if( CurrentRingPosition != 2 )
		{
			RingTweener.to			= IndicatorMiddlePosition;
			RingTweener.ResetToBeginning();
			RingTweener.PlayForward();

			RingTweenerColor.to		= Color.yellow;
			RingTweenerColor.ResetToBeginning();
			RingTweenerColor.PlayForward();

			CurrentRingPosition		= 2;

			transform.root.BroadcastMessage(MessageID.WorldmapMsg.SetStageDifficultyLevelIndex.ToString(), Type_StageDifficultyLevelIndex.Normal);
			
			DifficultColliderOff();
			CheckSweepButton( Type_StageDifficultyLevel.Normal );
			WeaponTypeBonusPrint( Type_StageDifficultyLevel.Normal );
		}
	}

	public void HardButtonTouched()
	{
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);

		if( CurrentRingPosition != 3 )
		{
			RingTweener.to			= IndicatorRightPosition;
			RingTweener.ResetToBeginning();
			RingTweener.PlayForward();

			RingTweenerColor.to		= Color.red;
			RingTweenerColor.ResetToBeginning();
			RingTweenerColor.PlayForward();

			CurrentRingPosition		= 3;

			transform.root.BroadcastMessage(MessageID.WorldmapMsg.SetStageDifficultyLevelIndex.ToString(), Type_StageDifficultyLevelIndex.Hard);

			DifficultColliderOff();
			CheckSweepButton( Type_StageDifficultyLevel.Hard );
			WeaponTypeBonusPrint( Type_StageDifficultyLevel.Hard );
		}
	}


	/// <summary>
	/// Runs at the end of the ring tween. It records the reached position and color as the next
	/// tween's starting point, then re-enables the buttons. A slot outside 1 to 3 leaves the
	/// buttons disabled.
	/// </summary>
	public void TweenPositionEnd()
	{
		switch(CurrentRingPosition)
		{
		case 1:
			RingTweener.from	= IndicatorLeftPosition;
			RingTweenerColor.from	= Color.green;
			DifficultColliderOn();
			break;
		case 2:
			RingTweener.from	= IndicatorMiddlePosition;
			RingTweenerColor.from	= Color.yellow;
			DifficultColliderOn();
			break;
		case 3:
			RingTweener.from	= IndicatorRightPosition;
			RingTweenerColor.from	= Color.red;
			DifficultColliderOn();
			break;
		}
	}

	void DifficultColliderOn()
	{
		EasyButton.GetComponent<BoxCollider>().enabled		= true;
		NormalButton.GetComponent<BoxCollider>().enabled	= true;
		HardButton.GetComponent<BoxCollider>().enabled		= true;
	}

	void DifficultColliderOff()
	{
		EasyButton.GetComponent<BoxCollider>().enabled		= false;
		NormalButton.GetComponent<BoxCollider>().enabled	= false;
		HardButton.GetComponent<BoxCollider>().enabled		= false;
	}

	/// <summary>
	/// Saves the party if its frame is showing, then requires the AP check. Holding exactly 100
	/// runes or pets shows a warning whose callback is FeverCheck, so entry continues only when the
	/// player confirms.
	/// </summary>
	public void goStage()
	{
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);

		if( PartyPageFrame.activeInHierarchy )
		{
			PartyPageFrame.GetComponent<SelectPopupPartyFrameScript>().SaveCurrentParty();
		}

		if( BattlePointCheck() )
		{
			PlayerPrefs.SetInt("CurrentDialogueSceneIsReplayMode", 0);
			
			if(Singleton<UserManager>.Instance.GetRuneList().Count == 100)
			{
				Singleton<PopupManager>.Instance.ShowMessage(PopupNumber.StageEnter_MaximumRuneNumber, FeverCheck, null);
			}
			else if(Singleton<UserManager>.Instance.GetPetList().Count == 100)
			{
				Singleton<PopupManager>.Instance.ShowMessage(PopupNumber.StageEnter_MaximumPetNumber, FeverCheck, null);
			}
			else
			{
				FeverCheck();
			}
		}
	}

	/// <summary>
	/// Resolves the selected level's AP cost. When a fever streak is active and this cost differs
	/// from the last stage's, it asks for confirmation through StageStart; otherwise it starts
	/// directly. For example, ContinuousFeverCount 3, LastStageBp 8 and a Hard cost of 12 show the
	/// fever popup.
	/// </summary>
	void FeverCheck(bool yes = true)
	{
		if( yes == true )
		{
			switch(CurrentRingPosition)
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

			if( (Singleton<UserManager>.Instance.UserData.ContinuousFeverCount > 0)
				&& (Singleton<UserManager>.Instance.UserData.LastStageBp != CurrentStageBP) )
			{
				Singleton<PopupManager>.Instance.ShowMessage(PopupNumber.StageEnter_Fever, StageStart);
			}
			else
			{
				StageStart(true);
			}
		}
	}

	/// <summary>
	/// Final step of the entry chain; a false answer from any confirmation popup ends it without
	/// starting.
	/// </summary>
	void StageStart(bool yes = true)
	{
		if( yes == true )
		{
			transform.root.BroadcastMessage(MessageID.WorldmapMsg.StartStage.ToString());
		}
	}

	/// <summary>
	/// Asks whether to spend BPChargeGemValue gems on AP and hands the answer to BpCharge.
	/// </summary>
	void BpPopup(bool yes)
	{
		if( yes == true )
		{
			Singleton<PopupManager>.Instance.ShowMessage
				(
					"You want to restore the action point by consuming "+ Singleton<UserManager>.Instance.GetConsts(UserManager.ConstType.BPChargeGemValue).ToString() +" Gem?",
					PopupTitle.None,
					PopupType.YesOrNo,
					BpCharge
				); 
		}
	}

	/// <summary>
	/// Only broadcasts the restore request; the AP check must pass on a later tap before entry
	/// continues.
	/// </summary>
	void BpCharge( bool yes )
	{
		if( yes == true )
		{
			transform.root.BroadcastMessage(MessageID.WorldmapMsg.RestoreBattlePoint.ToString());
		}
	}

	void GoToGemstore(bool yes)
	{
		if( yes )
			Singleton<SceneManager>.Instance.LoadScene("GemStore");	
	}

	/// <summary>
	/// Returns true only when the user's current AP covers the selected level's cost. Example: a
	/// cost of 12 with MaxBp 10 shows the max-AP message. With MaxBp 20 and Bp 5 it falls to the
	/// recharge branch, which offers the gem store if Diamond is below the charge price, or the
	/// recharge popup otherwise. Both branches return false, so the caller stops and the player
	/// must try again after recharging.
	/// </summary>
	bool BattlePointCheck()
	{
		int BP = 0;
		switch(CurrentRingPosition)
		{
		case 1:
			BP = DData.EasyDifficultInfo.Bp;
			break;
		case 2:
			BP = DData.NormalDifficultInfo.Bp;
			break;
		case 3:
			BP = DData.HardDifficultInfo.Bp;
			break;
		default: break;
		}

		int maxBp = Singleton<UserManager>.Instance.UserData.MaxBp;
		int curBp = Singleton<UserManager>.Instance.UserData.Bp;

		if(maxBp < BP)
		{
			Singleton<PopupManager>.Instance.ShowMessage(PopupNumber.StageEnter_NotEnoughMaxAp);
			return false;
		}
		else if(curBp < BP)
		{
			// 젬 부족
			if(Singleton<UserManager>.Instance.UserData.Diamond < Singleton<UserManager>.Instance.GetConsts(UserManager.ConstType.BPChargeGemValue))
			{
				Singleton<PopupManager>.Instance.ShowMessage(PopupNumber.Stage_GemAPCannotChargeEnough, GoToGemstore,null);
				return false;
			}
			Singleton<PopupManager>.Instance.ShowMessage(PopupNumber.StageEnter_NotEnoughAp, BpCharge, Singleton<UserManager>.Instance.GetConsts(UserManager.ConstType.BPChargeGemValue));
			return false;
		}

		return true;
	}

	/// <summary>
	/// Saves the party before closing. SelectPopupOff is broadcast only when WorldMapFrame was
	/// found in Start; ClosePopup goes to this object's own components.
	/// </summary>
	public void XButtonTouched()
	{
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		if( PartyPageFrame.activeInHierarchy )
		{
			PartyPageFrame.GetComponent<SelectPopupPartyFrameScript>().SaveCurrentParty();
		}

		if(worldmapRoot != null)
		{
			transform.root.BroadcastMessage("SelectPopupOff");
		}
		
		SendMessage("ClosePopup");
	}

}
