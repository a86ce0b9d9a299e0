/*
 * Runs the lobby screen. On the first Start, and on every later OnEnable, it plays the main BGM,
 * broadcasts a LobbyData snapshot of the user's currencies, level and points, registers the
 * guild-join popup and requests the gift count from the server. Start also requests both lobby
 * banners, shows a toast when a chat-channel change is pending, and makes an Android launch call.
 * Server replies arrive as callbacks that check for a destroyed component before broadcasting. The
 * popup chain started by RequestDailyLoginData tries tutorials first, then a pending notice, and
 * otherwise builds and logs the monthly attendance reward.
 */
using System.Collections;
using UnityEngine;
using System;
using System.Collections.Generic;

public class LobbyScene : MonoBehaviour
{
    /// <summary>
    /// Unity calls OnEnable before Start on first activation. This flag stays false until Start, so
    /// the first setup runs from Start after Awake instead of in that early call.
    /// </summary>
    private bool _init;
    private DungeonController _dungeonController;

    private int giftCount;

    private void Awake()
    {
        // The DungeonController is added at runtime to this same GameObject.
        _dungeonController = gameObject.AddComponent<DungeonController>();
        if (Singleton<SceneManager>.Instance.IsPlayedTutorial(TutorialManager.Index.Tutorial_Sub_4_2))
        {
            // The current time is stored only once, after the tutorial step has been played and
            // while no value exists yet. Later launches keep the first value.
            if (string.IsNullOrEmpty(PlayerPrefs.GetString("GamePlayTime", string.Empty)))
            {
                PlayerPrefs.SetString("GamePlayTime", DateTime.Now.ToString());
                Debug.LogWarning("GamePlayTime : " + DateTime.Now.ToString());
            }
        }

    }

    // Use this for initialization
    void Start()
    {
        _init = true;

        // Called explicitly, now that _init is set, to do the setup that Unity's first OnEnable
        // call skipped.
        OnEnable();
        Singleton<BannerManager>.Instance.RequestBanner(BannerManager.BannerType.Lobby_Big, transform.root);
        Singleton<BannerManager>.Instance.RequestBanner(BannerManager.BannerType.Lobby_Small, transform.root);
        // A non-null entry for a channel change triggers the toast. LogManager's chat id is used
        // as a Card key to get the name shown.
        if (null != DataStorageManager.Instance.PopData(DataStorageManager.DataType.ChatServer_ChangeChannel))
        {
            //팝업
            CardData cardData = LocalDataManager.Instance.TryGetData<CardData>(LocalDataManager.Type.Card, LogManager.Instance.UserChatId);
            if (cardData != null)
            {
                Singleton<PopupManager>.Instance.ShowToast("Chat room has been changed to [" + cardData.Name + "]");
            }
        }
        Singleton<AndroidManager>.Instance.Call(new AndroidCallLanunch());
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnEnable()
    {
        if (!_init) return;
        Singleton<SoundManager>.Instance.PlayBGM(SoundManager.BGM.BGM_main, SoundManager.BGM.BGM_main_wind_01);
        UpdateUserData();
        LogManager.Instance.SetJoinedGuildDelegate(JoinedGuildDelegate);
        // The count is zeroed and fetched again on every enable, so the UI gets a fresh value each
        // time the lobby reappears.
        giftCount = 0; CheckGiftbox(0);
    }

    private void UpdateUserData()
    {
        int level = 0;
        int maxExp = 0;
        float expRate = 0f;
        // GetExpData works out maxExp and expRate from the stored level and exp for the progress
        // display.
        Util.User.GetExpData(Singleton<UserManager>.Instance.UserData.Level, Singleton<UserManager>.Instance.UserData.Exp, out level, out maxExp, out expRate);
        LobbyData data = new LobbyData
        {
            Gold = Singleton<UserManager>.Instance.UserData.Gold,
            Diamond = Singleton<UserManager>.Instance.UserData.Diamond,
            Level = Singleton<UserManager>.Instance.UserData.Level,
            Exp = Singleton<UserManager>.Instance.UserData.Exp,
            MaxExp = maxExp,
            ExpRate = expRate,
            BattlePoint = Singleton<UserManager>.Instance.UserData.Bp,
            MaxBattlePoint = Singleton<UserManager>.Instance.UserData.MaxBp,
            GuildPoint = Singleton<UserManager>.Instance.UserData.Gp,
            MaxGuildPoint = Singleton<UserManager>.Instance.UserData.MaxGp,
            GuildName = Singleton<UserManager>.Instance.UserData.GuildName,
            Name = Singleton<UserManager>.Instance.UserData.Name,
            illustID = Singleton<UserManager>.Instance.UserData.LeaderCard
        };
        transform.root.BroadcastMessage(MessageID.LobbyMsg.SetData.ToString(), data);
    }

    private void OnDisable()
    {
        // Paired with the registration in OnEnable, so a disabled lobby doesn't show guild-join
        // popups.
        LogManager.Instance.RemoveJoinedGuildDelegate(JoinedGuildDelegate);
    }

    private void JoinedGuildDelegate()
    {
        string message = Singleton<UserManager>.Instance.UserData.GuildName + " has joined the guild.";
        Singleton<PopupManager>.Instance.ShowMessage(message);
    }

    private void CompletedGoogleAppraisal(bool succeed)
    {
        Debug.Log("CompletedGoogleAppraisal:" + succeed);
        // Reloads the Lobby scene; the reward toast appears in the load callback only when succeed
        // is true.
        Singleton<SceneManager>.Instance.LoadScene("Lobby", () =>
        {
            if (succeed)
                Singleton<PopupManager>.Instance.ShowToast("Gem 200 has been paid to write reviews.");
        }, true);
    }
    #region 선물함 체크

    private void CheckGiftbox(int lastGiftId)
    {
        Singleton<NetworkManager>.Instance.SendPacket(new PacketGetGiftCount(), RecvGiftCountPacket);
    }

    private void RecvGiftCountPacket(PacketBase packet)
    {
        // Unity's overloaded equality makes this true once the component has been destroyed, so a
        // late reply is dropped.
        if (null == this) return;
        PacketGetGiftCount recvPacket = (PacketGetGiftCount)packet;

        if (0 == recvPacket.Recv.Result)
        {
            giftCount = recvPacket.Recv.GiftCount;
            // DontRequireReceiver keeps Unity from logging an error when no component handles the
            // message.
            transform.root.BroadcastMessage("GiftboxNewMarkCountIs", giftCount, SendMessageOptions.DontRequireReceiver);
        }
    }
    #endregion 선물함 체크

    #region 과충전 체크 처리

    //과충전 시간 체크
    private void CheckSpring()
    {
        PacketGetSpringRemainSeconds sendpacket = new PacketGetSpringRemainSeconds();
        Singleton<NetworkManager>.Instance.SendPacket(sendpacket, RemainTimeCheck);

    }
    private void RemainTimeCheck(PacketBase packet)
    {
        if (null == this) return;
        PacketGetSpringRemainSeconds recvPacket = (PacketGetSpringRemainSeconds)packet;

        if (0 == recvPacket.Recv.Result)
        {
            // The remaining time is broadcast only while this object is active in the hierarchy.
            if (gameObject.activeInHierarchy)   //다이얼로그 씬 처음 진입시.
            {
                transform.root.BroadcastMessage("SpringNewMarkRemainTimeIs", recvPacket.Recv.SpringRemainSeconds);
            }
        }
    }

    #endregion 과충전 체크 처리

    #region 팝업요청사항.

    //일일접속 보상 요청
    private void RequestDailyLoginData()
    {
        StartCoroutine(CheckPopup());
    }

    IEnumerator CheckPopup()
    {
        // Waits one frame before running the checks.
        yield return null;
        // 4_11_2) 튜토리얼이 다 끝난 직후 레벨이 가능할 때 해금 친절고 - 초보자의 가이드북.
        bool skip = false;
        // Order matters here. When the level-20 entry exists and tutorial 4_11_2 starts,
        // everything else is skipped. Otherwise tutorial 4_0 is tried, and only if it doesn't
        // start is the notice or daily login shown.
        object level20 = DataStorageManager.Instance.GetData(DataStorageManager.DataType.TutorialLevel20);
        if (level20 != null)
        {
            if (Singleton<SceneManager>.Instance.StartTutorial(TutorialManager.Index.Tutorial_Sub_4_11_2))
            {
                skip = true;
            }
        }
        if (!skip && !Singleton<SceneManager>.Instance.StartTutorial(TutorialManager.Index.Tutorial_Sub_4_0))
        {
            // When a notice is pending it is shown instead, and no daily login data is sent in
            // that pass.
            object noticeData = DataStorageManager.Instance.PopData(DataStorageManager.DataType.JALVEDOR_ShowNotice);
            if (noticeData != null)
            {
                GameObject notice = Singleton<PopupManager>.Instance.ShowPopup(PopupManager.Popup.NoticeView);
                if (null != notice)
                {
                    notice.GetComponent<LobbyNoticeViewer>().SetContent(Convert.ToString(noticeData));
                }
            }
            else
            {
                SendDailyLoginData();
            }
        }
    }

    private void DialogueSceneEnd()
    {
        SendDailyLoginData();
    }

    private void SendDailyLoginData()
    {
        // A count of 0 means there is nothing to show. The count is reset to 0 at the end, so the
        // popup appears once per check count.
        if (Singleton<UserManager>.Instance.Attend_Check_Count == 0)
        {
            return;
        }
        DailyLoginData data = new DailyLoginData();
        data.DayData = new List<DayData>();
        Dictionary<int, BaseData> attendRewardDic = LocalDataManager.Instance.TryGetDic(LocalDataManager.Type.AttendReward);
        int day = 0;
        AttendRewardData temp = null;
        DayData temp2 = null;
        // Every AttendReward row whose Month matches Attend_Month is added, in dictionary order.
        // Checked marks the row whose Days equals the check count, and day counts the matched
        // rows.
        foreach (KeyValuePair<int, BaseData> keyValue in attendRewardDic)
        {
            temp = keyValue.Value as AttendRewardData;

            if (Singleton<UserManager>.Instance.Attend_Month == temp.Month)
            {
                temp2 = new DayData { Checked = Singleton<UserManager>.Instance.Attend_Check_Count == temp.Days, Index = temp.ItemCode.ToString(), ItemCount = temp.ItemCount, ItemType = temp.ItemType };
                data.DayData.Add(temp2);
                if (temp2.Checked)
                {
                    SendRewardDataLog(temp2);
                }
                day++;
            }
        }

        DateTime dateTime = new DateTime(Singleton<UserManager>.Instance.Attend_Year, Singleton<UserManager>.Instance.Attend_Month, 1, 0, 0, 0);
        // The day is fixed at 1, and "~*" is copied as literal text that the next line replaces
        // with the row count. A month with 30 matched rows gives the month abbreviation, then
        // "1~30", a comma and the year.
        data.Today = string.Format("{0:MMM d~*, yyyy}", dateTime);
        data.Today = data.Today.Replace("*", day.ToString());
        transform.root.BroadcastMessage(MessageID.LobbyMsg.SetDailyLoginData.ToString(), data);
        Singleton<UserManager>.Instance.Attend_Check_Count = 0;
    }

    private void SendRewardDataLog(DayData data)
    {
        string itemName = string.Empty;
        LogText logText = LogText.None;
        // Currencies are logged with their amount. Item types are logged with the name from master
        // data, which is empty if the lookup fails. Any other type logs LogText.None with an empty
        // string.
        switch (data.ItemType)
        {
            case Type_ItemType.Gold:
                itemName = data.ItemCount.ToString();
                logText = LogText.AttendCompensation_Gold;
                break;
            case Type_ItemType.Medal:
                itemName = data.ItemCount.ToString();
                logText = LogText.AttendCompensation_Medal;
                break;
            case Type_ItemType.Diamond:
                itemName = data.ItemCount.ToString();
                logText = LogText.AttendCompensation_Gem;
                break;
            case Type_ItemType.GuildStuff:
                itemName = data.ItemCount.ToString();
                logText = LogText.AttendCompensation_GuildStuff;
                break;
            case Type_ItemType.Card:
            case Type_ItemType.Monster:
            case Type_ItemType.Rune:
            case Type_ItemType.UpgradeStone:
            case Type_ItemType.UltimateBook:
                string name = string.Empty;
                switch (data.ItemType)
                {
                    case Type_ItemType.Card:
                        CardData cardData = LocalDataManager.Instance.TryGetData<CardData>(LocalDataManager.Type.Card, Convert.ToInt32(data.Index));
                        if (cardData != null) name = cardData.Name;
                        break;
                    case Type_ItemType.Monster:
                        PetData petData = LocalDataManager.Instance.TryGetData<PetData>(LocalDataManager.Type.Monster, Convert.ToInt32(data.Index));
                        if (petData != null) name = petData.Name;
                        break;
                    case Type_ItemType.Rune:
                        RuneData runeData = LocalDataManager.Instance.TryGetData<RuneData>(LocalDataManager.Type.Rune, Convert.ToInt32(data.Index));
                        if (runeData != null) name = runeData.Name;
                        break;
                    case Type_ItemType.UpgradeStone:
                        UpgradeStoneData upgradeStoneData = LocalDataManager.Instance.TryGetData<UpgradeStoneData>(LocalDataManager.Type.UpgradeStone, Convert.ToInt32(data.Index));
                        if (upgradeStoneData != null) name = upgradeStoneData.Name;
                        break;
                    case Type_ItemType.UltimateBook:
                        UltimateBookData ultimateBook = LocalDataManager.Instance.TryGetData<UltimateBookData>(LocalDataManager.Type.UpgradeStone, Convert.ToInt32(data.Index));
                        if (ultimateBook != null) name = ultimateBook.Name;
                        break;
                }
                itemName = name;
                logText = LogText.AttendCompensation_Item;
                break;
        }
        LogManager.Instance.AddLocalMsg(logText, itemName);
    }

    #endregion 팝업요청사항
}
