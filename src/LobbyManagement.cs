/*
 * Runs the lobby screen. SetData fills the resource labels, gauges and main illustration from a
 * LobbyData. Other objects talk to it through Unity messages broadcast from the root: it requests
 * daily login and dungeon data and receives the replies through methods called by name. The banner
 * setters store EventBannerData, and Touched_BigBanner acts on the stored big banner by its type.
 * temporaryNeedsBpList holds the per-difficulty costs from the most recent big banner or dungeon
 * data, and GetEventStageData hands it to the character select popup. Flags block repeated taps
 * while a profile load or a battle point recharge is still pending.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// Describes one lobby banner. BannerType decides which fields Touched_BigBanner reads: URL,
/// TargetScene or EventDungeonID.
/// </summary>
public class EventBannerData {
	public Type_EventBanner BannerType;
	public Texture ImageTexture = null;
	public string URL = null;
	public string TargetScene = null;
	public int Progress = 0;
	public int[] EachDiffNeedAP = null;
	public int EventDungeonID = 0; // used when dungeon banner is clicked.
}

public class LobbyManagement : MonoBehaviour {
	private LobbyData Data;
	[SerializeField]
	public GameObject GoldLabel;
	[SerializeField]
	public GameObject GemLabel;
	[SerializeField]
	public GameObject LevelLabel;
	[SerializeField]
	public GameObject GuildNameLabel;
	[SerializeField]
	public GameObject IdLabel;
	[SerializeField]
	public GameObject ExpLabel;
	[SerializeField]
	public GameObject BattlePointLabel;
	[SerializeField]
	public GameObject GuildPointLabel;
	[SerializeField]
	public UILabel ServerTimeLabel;
	[SerializeField]
	public GameObject ExpBar;
	[SerializeField]
	public GameObject BattlePointBar;
	[SerializeField]
	public GameObject GuildPointBar;

	[SerializeField]
	public GameObject MainIllust;
	[SerializeField]
	public GameObject BigBanner;
	[SerializeField]
	public GameObject EventBannerScrollView;
	[SerializeField]
	public GameObject EventBannerGrid;
    [SerializeField]
	public List<GameObject> EventBanner;

	[SerializeField]
	public bool forTest = false;

	[SerializeField]
	public Transform MainIllustBase;
    public GameObject LobbyUIPanel;

	GameObject mainIllustration;
	GameObject popupObj;

	EventBannerData bigBanner;
	private List<EventBannerData> smallBanners = new List<EventBannerData>();
	private List<int> temporaryNeedsBpList;
	public EventBannerData menuBannerData;

    public bool _bpCharge = false;

    private bool touchedProfile;

	void Start() {
		// DontRequireReceiver keeps the broadcast from logging an error when no object handles the
		// request.
		transform.root.BroadcastMessage(MessageID.LobbyMsg.RequestDailyLoginData.ToString(), SendMessageOptions.DontRequireReceiver);

		// A nonzero replay flag is copied into the current quest key and then cleared, so the copy
		// happens once.
		if (PlayerPrefs.GetInt("CurrentDialogueSceneIsReplayMode", 0) != 0)
		{
			PlayerPrefs.SetInt(StringConst.CurrentQuest, PlayerPrefs.GetInt("CurrentDialogueSceneIsReplayMode"));
			PlayerPrefs.SetInt("CurrentDialogueSceneIsReplayMode", 0);
		}
	}
	
	void OnEnable() {
		// Restarts the clock coroutine each time the lobby is enabled. OnDisable stops every
		// coroutine on this component, the clock included.
		StartCoroutine(UpdateServerTimelabel());
	}

	void OnDisable() {
		StopAllCoroutines();
	}

	IEnumerator UpdateServerTimelabel() {
		// Loops forever and stops only when StopAllCoroutines runs.
		while(true) {
			ServerTimeLabel.text = ServerTimeManager.Instance.GetServerTimeString();
			yield return new WaitForSeconds(1.0f); // update per second.
		}
	}

	//
	// Messages
	//
	void SetDailyLoginData(DailyLoginData data){
		// The daily login popup is shown under this transform, and the received data is passed to
		// its DailyLoginPopupManager.
		GameObject Ins = Singleton<PopupManager>.Instance.ShowPopup(PopupManager.Popup.DailyLoginEvent, transform);
		Ins.GetComponent<DailyLoginPopupManager>().SetDailyCheckData(data);
	}

	/// <summary>
	/// Stores the data first, then fills the labels and rebuilds the illustration.
	/// </summary>
	public void SetData(LobbyData data)
	{
		Data = data;
		setInformation(data);
		setIllust(data);
	}

	public void setInformation(LobbyData data) {
		print ("Information setting...");
		GoldLabel.transform.GetComponent<UILabel>().text = data.Gold.ToString("N0");
		GemLabel.transform.GetComponent<UILabel>().text = data.Diamond.ToString("N0");
		LevelLabel.transform.GetComponent<UILabel>().text = data.Level.ToString();
		GuildNameLabel.transform.GetComponent<UILabel>().text = data.GuildName;
		IdLabel.transform.GetComponent<UILabel>().text = data.Name;
		
		// ExpRate is multiplied by 100 and rounded by N0: 0.456 gives "46%".
		string toRound1 = (data.ExpRate * 100).ToString("N0");
		toRound1 += "%";
		ExpLabel.transform.GetComponent<UILabel>().text = toRound1;
		string toRound2 = data.BattlePoint.ToString() + "/" + data.MaxBattlePoint.ToString();
		BattlePointLabel.transform.GetComponent<UILabel>().text = toRound2;
		string toRound3 = data.GuildPoint.ToString() + "/" + data.MaxGuildPoint.ToString();
		GuildPointLabel.transform.GetComponent<UILabel>().text = toRound3;
		
		ExpBar.transform.GetComponent<UITexture>().fillAmount = data.ExpRate;
		// The cast to float keeps the division from being integer division: 30/50 gives 0.6, not
		// 0. A zero maximum gives Infinity or NaN, not an exception.
		BattlePointBar.transform.GetComponent<UITexture>().fillAmount = data.BattlePoint / (float)data.MaxBattlePoint;
		GuildPointBar.transform.GetComponent<UITexture>().fillAmount = data.GuildPoint / (float)data.MaxGuildPoint;
	}

    /// <summary>
    /// Refreshes only the battle point label and bar, in the same "bp/max" format that
    /// setInformation uses.
    /// </summary>
    public void SetBpGauge(int bp, int bpMax)
    {
        BattlePointLabel.transform.GetComponent<UILabel>().text = bp.ToString() + "/" + bpMax.ToString();
        BattlePointBar.transform.GetComponent<UITexture>().fillAmount = bp / (float)bpMax;
    }

	public void setIllust(LobbyData data) {
		// The old illustration is destroyed first, so MainIllustBase holds only one at a time.
		if (null != mainIllustration) {
			GameObject.Destroy(mainIllustration);
		}

		mainIllustration = Singleton<ResourceManager>.Instance.GetGameObject(
			ResourceType.GameObject.CardIllustration_Animation, data.illustID.ToString());

		// After parenting, position and scale are reset so the prefab sits at the base's origin at
		// unit size.
		mainIllustration.transform.parent = MainIllustBase;
		mainIllustration.transform.localPosition = Vector3.zero;
		mainIllustration.transform.localScale = Vector3.one;
	}

	private void SetBigBanner(EventBannerData bannerData) {

		// A null argument is ignored. Otherwise the banner becomes both the big banner and the
		// menu banner, and its costs replace temporaryNeedsBpList, which is left empty when
		// EachDiffNeedAP is null.
		if (bannerData != null) {
			menuBannerData = bannerData;
			bigBanner = bannerData;
			temporaryNeedsBpList = new List<int> ();
			BigBanner.GetComponent<UITexture>().mainTexture = bannerData.ImageTexture;
			
			if (bannerData.EachDiffNeedAP != null) {
				for (int i = 0; i < bannerData.EachDiffNeedAP.Length; i++) {
					temporaryNeedsBpList.Add(bannerData.EachDiffNeedAP[i]);
				}
			}
		}
	}

	private void AddSmallBanner(EventBannerData bannerData) {
		smallBanners.Add(bannerData);

		if (smallBanners != null) {
			// The new banner's index is its position in smallBanners. It is placed 400 units to
			// the right per index, and its name gets the index appended, which keeps banner names
			// distinct for EventBannerScroll's name matching.
			int i = smallBanners.Count - 1;
			GameObject newItem = Singleton<ResourceManager>.Instance.GetGameObject(ResourceType.GameObject.UI_Prefab,
			                                                                       "EventBanner");
			newItem.transform.parent = EventBannerGrid.transform;
			newItem.transform.localScale = Vector3.one;
			newItem.transform.localPosition = new Vector3(i * 400, 0f, 0f);
			newItem.name = newItem.name + i.ToString();
			newItem.GetComponent<UITexture>().mainTexture =  smallBanners[i].ImageTexture;
			newItem.GetComponent<EventBannerScript>().bannerNumber = i;
			newItem.GetComponent<EventBannerScript>().SetBannerData(smallBanners[i]);
			newItem.GetComponent<EventBannerScript>().SetNumber(i);

			EventBanner.Add(newItem);
			// Passes the whole list again, so the scroller resets banner counts and re-centers on
			// the first banner after each addition.
			EventBannerScrollView.GetComponent<EventBannerScroll>().SetBannerData(EventBanner);
		}
	}

	private void RemoveSmallBanner(Type_EventBanner bannerType) {

	}

	private void SetMenuBanner(EventBannerData bannerData) {
		if (bannerData != null) {
			menuBannerData = bannerData;
		}
	}

	/// <summary>
	/// Does nothing without a big banner. Each type acts differently: WebLink opens the URL,
	/// SceneChange loads the scene only if it is not already current, and the two dungeon types
	/// broadcast a request to the root.
	/// </summary>
	public void Touched_BigBanner() {

		if (bigBanner == null) {
			print("Banner data is NULL.");
			return;
		}

		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		switch(bigBanner.BannerType) {

		case Type_EventBanner.ImageOnly:
			break;

		case Type_EventBanner.WebLink:
			Application.OpenURL(bigBanner.URL);
			break;

		case Type_EventBanner.SceneChange :
			if(Singleton<SceneManager>.Instance.CurrentSceneName != bigBanner.TargetScene.ToString()) {
				// LoadedScene runs as the completion callback and broadcasts Hide_Menu.
				Singleton<SceneManager>.Instance.LoadScene(bigBanner.TargetScene.ToString(), 
				                                           LoadedScene);	}
			break;
			
		case Type_EventBanner.DailyDungeonLink:
			transform.root.BroadcastMessage(MessageID.WorldmapMsg.RequestDailyDungeon.ToString());
			break;
			
		case Type_EventBanner.EventDungeonLink:
			transform.root.BroadcastMessage(MessageID.WorldmapMsg.RequestEventDungeonStageData.ToString(),
			                                        bigBanner.EventDungeonID);
			break;

		default:
			break;
		}
	}

	/// <summary>
	/// Replaces the stored costs with this dungeon's costs before requesting its stage data, so
	/// GetEventStageData later returns them.
	/// </summary>
	void SetDailyDungeonData(DailyDungeonData data) {
		temporaryNeedsBpList = new List<int> ();
		for ( int i =0; data.EachDiffNeedAP.Length > i; i++)
			temporaryNeedsBpList.Add(data.EachDiffNeedAP[i]);

		transform.root.BroadcastMessage (
			MessageID.LobbyMsg.RequestDailyDungeonStageData.ToString(),
			data.DailyDungeonId);
	}

	/// <summary>
	/// Stores the event dungeon's costs, then broadcasts the stage data request with the event
	/// dungeon ID.
	/// </summary>
	void SetEventDungeonData(EventDungeonData data) {
		temporaryNeedsBpList = new List<int> ();
		for (int i = 0; data.EachDiffNeedAP.Length > i; i++)
			temporaryNeedsBpList.Add (data.EachDiffNeedAP [i]);
		
		transform.root.BroadcastMessage (
			MessageID.LobbyMsg.RequestDailyDungeonStageData.ToString(),
			data.EventDungeonId);
	}

	void setCharacterSelectPage_eventDungeon (SelectData data)
	{
		// Loads the prefab from Resources, attaches it under the lobby at the local origin and
		// unit scale, and sends it the selection data only when it is active in the hierarchy.
		popupObj = Instantiate(Resources.Load("UI/Prefab/CharacterSelectPopup_eventDungeon")) as GameObject;
		popupObj.transform.parent = gameObject.transform;
		popupObj.transform.localPosition = new Vector3 (0, 0, 0);
		popupObj.transform.localScale = Vector3.one;
		
		if (popupObj != null && popupObj.activeInHierarchy) {
            popupObj.SendMessage("dataReceiver", data);
		}
	}

	void GetEventStageData(GameObject obj) {
		// Hands over whichever cost list was stored last by SetBigBanner, SetDailyDungeonData or
		// SetEventDungeonData.
		obj.GetComponent<CharacterSelectPopupScript_EventDungeon>().SetEventStageData(temporaryNeedsBpList);
	}

	void LoadedScene() {
		transform.root.BroadcastMessage("Hide_Menu");
	}

	public void Touched_Shop(GameObject obj)
	{
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);

		Singleton<SceneManager>.Instance.LoadScene(SceneIndex.GemStore.ToString());
	}

	public void Touched_MyProfile() {

		// The flag blocks repeated taps until LoadHeroDetailView finishes.
		if (touchedProfile) {
			return;
		}
		touchedProfile = true;

		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		StartCoroutine(LoadHeroDetailView());
	}

	/// <summary>
	/// Loads the hero detail scene additively, then hides the illustration and the lobby panel and
	/// clears the tap flag. RequestChangedCardData shows them again.
	/// </summary>
	IEnumerator LoadHeroDetailView() {
		AsyncOperation async = Application.LoadLevelAdditiveAsync(SceneIndex.HeroDetailView.ToString());
		yield return async;
		MainIllustBase.gameObject.SetActive(false);
		LobbyUIPanel.SetActive (false);
        touchedProfile = false;
	}

	private void RequestChangedCardData() {
		LobbyUIPanel.SetActive (true);
		MainIllustBase.gameObject.SetActive(true);

	}

    protected void PrintLog(GameObject obj)
    {
        Debug.Log(obj.name + " Touched.");
	}

    //---------------------------------------------------------------------------
    private void RestoreBattlePoint()
    {
        // The flag stops a second recharge request while one is pending. RecvBpCharge clears it
        // whatever the result.
        if (_bpCharge) { return; }
        _bpCharge = true;

        var packet = new PacketBpCharge();
        Singleton<NetworkManager>.Instance.SendPacket(packet, RecvBpCharge);
    }

    private void RecvBpCharge(PacketBase packet)
    {
        var response = (PacketBpCharge)packet;
        // Only on success are diamonds and battle points copied from the response, a message shown
        // and the [Bp, MaxBp] list broadcast as RestoredBattlePoint.
        if (response.Recv.Result == (int)ResultID.Succeed)
        {
            // update user data
            Singleton<UserManager>.Instance.UserData.Diamond = response.Recv.UserDiamond;
            Singleton<UserManager>.Instance.UserData.Bp = response.Recv.UserBp;

            // show toast
            Singleton<PopupManager>.Instance.ShowMessage(
                "Action point has been recovered.",
                PopupTitle.None, PopupType.OK);

            // send msg gauge data
            var data = new List<int>();
            data.Add(Singleton<UserManager>.Instance.UserData.Bp);
            data.Add(Singleton<UserManager>.Instance.UserData.MaxBp);
            transform.root.BroadcastMessage("RestoredBattlePoint", data, SendMessageOptions.DontRequireReceiver);

            // send log
            SendBpChargeLog();
        }

        _bpCharge = false;
    }

    private void SendBpChargeLog()
    {
        LogManager.Instance.AddLocalMsg(LogText.My_AP_Restored);
    }
}
