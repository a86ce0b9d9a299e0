/*
 * Drives the world map screen as a MonoBehaviour, talking to its UI through Unity messages:
 * results go out with BroadcastMessage from transform.root to every component beneath it. Setter
 * methods hold the selected local, area, stage, difficulty and card group, and StartStage copies
 * them into StageInfoManager before loading the Loading scene. Battle-point recharge and stage
 * sweep are server requests through NetworkManager, each blocked by a flag while one is pending;
 * the sweep reply updates UserData and fills a clear popup. The static LocalIndex, HeroListView
 * and StageView keep their values between runs of this scene and decide which local is reopened.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class WorldmapScene : MonoBehaviour
{
    /// <summary>
    /// Static flags read by RequestWorldMapClearIndex: either one reopens LocalIndex, and only
    /// HeroListView is reset after use.
    /// </summary>
    public static bool HeroListView = false;
    public static bool StageView = false;

    public Transform ClearPopupParent;

    private int _selectedLocal = 0;
    private int _selectedArea = 0;
    /// <summary>
    /// Stage number within the area; with local, area and difficulty it forms the stage table key
    /// through GetStageIndex.
    /// </summary>
    private int _selectedStarge = 0;
    private Type_StageDifficultyLevelIndex _selectedStargeDifficutylLevel;
    /// <summary>
    /// Cost of the selected difficulty, taken from its stage row; it keeps its previous value when
    /// that row is missing.
    /// </summary>
    private int _selectedBp = 0;
    private int _selectedUserCardGroup = 0;

    private DungeonController _dungeonController;

    private GameObject _clearPopup;

    /// <summary>
    /// False until Start. Unity calls OnEnable before Start, so the first OnEnable plays nothing
    /// and Start then calls OnEnable itself; later re-enables play the music directly.
    /// </summary>
    private bool _init = false;

    /// <summary>
    /// Set by the first StartStage call; every later call returns at once.
    /// </summary>
    private bool _startStage = false;
    /// <summary>
    /// True while a BP charge request is pending; RecvBpCharge clears it.
    /// </summary>
    private bool _restoreBattlePoint = false;
    /// <summary>
    /// True while a sweep request is pending; RecvStageSweep clears it before anything else.
    /// </summary>
    private bool _sweep = false;

    /// <summary>
    /// Static copy of the selected local, 1 by default, written by SetLocalIndex.
    /// </summary>
    public static int LocalIndex = 1;

    void Awake()
    {
        _dungeonController = this.gameObject.AddComponent<DungeonController>();
    }

    void Start()
    {
        _init = true;
        Singleton<SceneManager>.Instance.StartTutorial(TutorialManager.Index.Tutorial_Sub_4_1);
        OnEnable();
    }

    void OnEnable()
    {
        if (_init == true)
        {
            Singleton<SoundManager>.Instance.PlayBGM(SoundManager.BGM.BGM_main, SoundManager.BGM.BGM_main_wind_01, true, false);
        }
    }

    /// <summary>
    /// Util.User.GetExpData turns the stored level and total exp into progress within the current
    /// level; that percentage, with BP, max BP and fever count, is broadcast as FeverData.
    /// </summary>
    void UpdateWorldMapInfo()
    {
        int level = 0;
        int currentExp = 0;
        float currentPercentageExp = 0.0f;
        Util.User.GetExpData(Singleton<UserManager>.Instance.UserData.Level, Singleton<UserManager>.Instance.UserData.Exp, out level, out currentExp, out currentPercentageExp);

        FeverData feverData = new FeverData();
        feverData.feverCount = Singleton<UserManager>.Instance.UserData.ContinuousFeverCount;
        feverData.Exp = currentPercentageExp;
        feverData.Bp = Singleton<UserManager>.Instance.UserData.Bp;
        feverData.MaxBp = Singleton<UserManager>.Instance.UserData.MaxBp;

        transform.root.BroadcastMessage("FeverDataReceiver", feverData);
    }

    /// <summary>
    /// Broadcasts the local of the stage after the last cleared one. With nothing cleared
    /// (lastStageLocal 0) the 1/1/1 defaults stand and local 1 is sent; if GetNextStage reports
    /// local 0, the last cleared local is sent instead, so last cleared local 3 with no next stage
    /// gives 3.
    /// </summary>
    void RequestWorldMapClearIndex()
    {
        UpdateWorldMapInfo();

        int clearLocal = 1;
        int clearArea = 1;
        int clearStage = 1;

        int lastStageLocal = 0;
        int lastStageArea = 0;
        int lastStageStage = 0;
        Singleton<UserManager>.Instance.GetLastCleardStageInfo(out lastStageLocal, out lastStageArea, out lastStageStage);
        if (0 < lastStageLocal)
        {
            StageInfoManager.Instance.GetNextStage(lastStageLocal, lastStageArea, lastStageStage, out clearLocal, out clearArea, out clearStage);
        }

        if (clearLocal == 0)
            clearLocal = lastStageLocal;

        transform.root.BroadcastMessage(MessageID.WorldmapMsg.SetClearIndex.ToString(), clearLocal);

        // StageView is not reset here, so it reopens the remembered local on every call.
        if (StageView)
        {
            SetLocalIndex(LocalIndex);
            RequestLocalInfo();
        }
        else if (HeroListView)
        {
            SetLocalIndex(LocalIndex);
            RequestLocalInfo();
            HeroListView = false;
        }
    }

    /// <summary>
    /// Also writes the static LocalIndex, so this local is reopened when the scene next runs with
    /// StageView or HeroListView set.
    /// </summary>
    void SetLocalIndex(int index)
    {
        _selectedLocal = index;
        LocalIndex = index;
    }

    void SetAreaIndex(int index)
    {
        _selectedArea = index;
    }

    void SetStageIndex(int index)
    {
        _selectedStarge = index;
    }

    /// <summary>
    /// Must follow the local, area and stage setters, because the stage key is built from them. If
    /// the row exists, its cost is stored and its reward page broadcast; if it is missing, nothing
    /// is broadcast and _selectedBp keeps its old value.
    /// </summary>
    void SetStageDifficultyLevelIndex(Type_StageDifficultyLevelIndex index)
    {
        _selectedStargeDifficutylLevel = index;

        int stageIndex = StageInfoManager.Instance.GetStageIndex(_selectedLocal, _selectedArea, _selectedStarge, (int)_selectedStargeDifficutylLevel);
        StageData stageData = LocalDataManager.Instance.TryGetData<StageData>(LocalDataManager.Type.Stage, stageIndex);
        if (stageData != null)
        {
            _selectedBp = stageData.UseBp;
            transform.root.BroadcastMessage(MessageID.WorldmapMsg.SetRewardPopupData.ToString(), GetRewardPage(stageData));
        }
    }

    /// <summary>
    /// Only stored; StartStage hands it on as SelectedUserCardGroupIndex.
    /// </summary>
    void SetUserCardGroupIndex(int index)
    {                
        _selectedUserCardGroup = index;
    }

    void StartStage()
    {
        // 이중 중립 방지.
        if (_startStage == true)
            return;

        _startStage = true;

        // At least 5 owned cards are required; with 4 a popup is shown and the stage is not
        // entered.
        if (Singleton<UserManager>.Instance.GetCardList().Count < 5)
        {
            Singleton<PopupManager>.Instance.ShowMessage(PopupNumber.StageEnter_NotEnoughPartyMember, null);
            return;
        }

        Singleton<UserManager>.Instance.CountinueCount = 0;

        StageInfoManager.Instance.IsRestart = false;
        StageInfoManager.Instance.CurrentStageType = StageInfoManager.StageType.Normal;

        // Stage 1-1-1 runs as the Tutorial_2 type until Tutorial_Sub_4_2 has been played; any
        // other stage, or a played tutorial, keeps Normal.
        if (Singleton<SceneManager>.Instance.IsPlayedTutorial(TutorialManager.Index.Tutorial_Sub_4_2) == false &&
            _selectedLocal == 1 &&
			_selectedArea == 1 &&
			_selectedStarge == 1)
        {
            StageInfoManager.Instance.CurrentStageType = StageInfoManager.StageType.Tutorial_2;
        }

        // The selection goes into the shared StageInfoManager instance before LoadScene, since the
        // fields of this component are not passed on any other way.
        StageInfoManager.Instance.StageNormal.SelectedLocalIndex = _selectedLocal;
        StageInfoManager.Instance.StageNormal.SelectedAreaIndex = _selectedArea;
        StageInfoManager.Instance.StageNormal.SelectedStageIndex = _selectedStarge;
        StageInfoManager.Instance.SelectedDifficultyLevelIndex = _selectedStargeDifficutylLevel;
        StageInfoManager.Instance.SelectedBp = _selectedBp;
        StageInfoManager.Instance.SelectedUserCardGroupIndex = _selectedUserCardGroup;

        Singleton<SceneManager>.Instance.LoadScene(SceneIndex.Loading);
    }

    /// <summary>
    /// Makes one WorldMapData per cleared stage of the selected local, in ascending area and stage
    /// order since the dictionaries are sorted, then appends the next stage if it is in the same
    /// local. Example: local 2 with cleared area 1 stages 1 and 2 gives entries 2-1-1 and 2-1-2,
    /// then 2-1-3 with no clear progress set if GetNextStage returns it.
    /// </summary>
    void RequestLocalInfo()
    {
        List<WorldMapData> worldmapDatas = new List<WorldMapData>();

        // Area and stage end as the last cleared pair found; with nothing cleared in this local,
        // GetNextStage starts from (local, 0, 0).
        int posToLocal = _selectedLocal;
        int posToArea = 0;
        int posToStage = 0;

        int nextLocal = 0;
        int nextArea = 0;
        int nextStage = 0;

        WorldMapData worldData = null;
        SortedDictionary<int, SortedDictionary<int, SortedDictionary<int, int>>> clearLocalDict = Singleton<UserManager>.Instance.UserData.ClearedStageInfo;
        foreach (KeyValuePair<int, SortedDictionary<int, SortedDictionary<int, int>>> localPair in clearLocalDict)
        {
            if (_selectedLocal == localPair.Key)
            {                
                foreach (KeyValuePair<int, SortedDictionary<int, int>> areaPair in localPair.Value)
                {
                    foreach (KeyValuePair<int, int> stagePair in areaPair.Value)
                    {
                        worldData = new WorldMapData();
                        worldData.LocalIndex = _selectedLocal; 
                        worldData.AreaIndex = areaPair.Key;

                        worldData.StageIndex = stagePair.Key;
                        worldData.clearProgress = stagePair.Value;

                        posToArea = worldData.AreaIndex;
                        posToStage = worldData.StageIndex;

                        worldmapDatas.Add(worldData);                        
                    }
                }
                // Only one key can equal the selected local, so the outer loop stops after it.
                break;
            }
        }

        StageInfoManager.Instance.GetNextStage(posToLocal, posToArea, posToStage, out nextLocal, out nextArea, out nextStage);
        if (_selectedLocal == nextLocal)
        {
            worldData = new WorldMapData();
            worldData.LocalIndex = nextLocal;
            worldData.AreaIndex = nextArea;
            worldData.StageIndex = nextStage;
            worldmapDatas.Add(worldData);
        }

        transform.root.BroadcastMessage(MessageID.WorldmapMsg.setWorldMapData.ToString(), worldmapDatas);
    }

    /// <summary>
    /// Reads the three difficulty rows of the selected stage and broadcasts one SelectData:
    /// difficulty info from all three, party and reward pages from the Easy row alone, so a missing
    /// Easy row gives a null reward page.
    /// </summary>
    void RequestStageInfo()
    {
        int easyStageIndex = StageInfoManager.Instance.GetStageIndex(_selectedLocal, _selectedArea, _selectedStarge, (int)Type_StageDifficultyLevelIndex.Easy);
        int normalStageIndex = StageInfoManager.Instance.GetStageIndex(_selectedLocal, _selectedArea, _selectedStarge, (int)Type_StageDifficultyLevelIndex.Normal);
        int hardStageIndex = StageInfoManager.Instance.GetStageIndex(_selectedLocal, _selectedArea, _selectedStarge, (int)Type_StageDifficultyLevelIndex.Hard);

        StageData easyStageData = LocalDataManager.Instance.TryGetData<StageData>(LocalDataManager.Type.Stage, easyStageIndex);
        StageData normalStageData = LocalDataManager.Instance.TryGetData<StageData>(LocalDataManager.Type.Stage, normalStageIndex);
        StageData hardStageData = LocalDataManager.Instance.TryGetData<StageData>(LocalDataManager.Type.Stage, hardStageIndex);

        SelectData selectDate = new SelectData();
        selectDate.Ddata = GetDifficultData(easyStageData, normalStageData, hardStageData);
        selectDate.Ppage = GetPartyPage(easyStageData);
        selectDate.Rpage = GetRewardPage(easyStageData);

        transform.root.BroadcastMessage(MessageID.WorldmapMsg.setCharacterSelectPage.ToString(), selectDate);
    }

    /// <summary>
    /// A missing row gives a cost of 0 for that difficulty and leaves its weapon rates unset; a
    /// missing Easy row also leaves the name and attribute unset.
    /// </summary>
    DifficultData GetDifficultData(StageData easyStageData, StageData normalStageData, StageData hardStageData)
    {
        int easyBp = 0;
        int normalBp = 0;
        int hardBp = 0;
        
        if (easyStageData != null)
        {
            easyBp = easyStageData.UseBp;
        }
        if (normalStageData != null)
        {
            normalBp = normalStageData.UseBp;
        }
        if (hardStageData != null)
        {
            hardBp = hardStageData.UseBp;
        }

        // clearFlag is a bit set: 2 marks Easy cleared, 4 Normal, 8 Hard, and bit 1 is not read.
        // Example: 6 marks Easy and Normal cleared and Hard not.
        int clearFlag = Singleton<UserManager>.Instance.UserData.GetCleardStageDifficulty(_selectedLocal, _selectedArea, _selectedStarge);

        DifficultData difficultData = new DifficultData();
        if (easyStageData != null)
        {
            difficultData.stageName = easyStageData.StageName;
            difficultData.Attribute = easyStageData.Attribute;
        }
        difficultData.EasyDifficultInfo.IsClear = 0 != (clearFlag & 2);
        difficultData.NormalDifficultInfo.IsClear = 0 != (clearFlag & 4);
        difficultData.HardDifficultInfo.IsClear = 0 != (clearFlag & 8);
        difficultData.EasyDifficultInfo.Bp = easyBp;
        difficultData.NormalDifficultInfo.Bp = normalBp;
        difficultData.HardDifficultInfo.Bp = hardBp;

        // Weapon rate rows share the key of their stage row; Pierce is shown as Assault, Impact as
        // Blow and Healer as Cure.
        StageWeaponRateData weaponRateData = null;
        weaponRateData = easyStageData != null ? LocalDataManager.Instance.TryGetData<StageWeaponRateData>(LocalDataManager.Type.StageWeaponRate, easyStageData.Index) : null;
        if (weaponRateData != null)
        {
            difficultData.EasyDifficultInfo.SlashAmplifier = weaponRateData.Slash;
            difficultData.EasyDifficultInfo.AssaultAmplifier = weaponRateData.Pierce;
            difficultData.EasyDifficultInfo.BlowAmplifier = weaponRateData.Impact;
            difficultData.EasyDifficultInfo.BowAmplifier = weaponRateData.Bow;
            difficultData.EasyDifficultInfo.GunAmplifier = weaponRateData.Gun;
            difficultData.EasyDifficultInfo.MagicAmplifier = weaponRateData.Magic;
            difficultData.EasyDifficultInfo.CureAmplifier = weaponRateData.Healer;
        }

        weaponRateData = normalStageData != null ? LocalDataManager.Instance.TryGetData<StageWeaponRateData>(LocalDataManager.Type.StageWeaponRate, normalStageData.Index) : null;
        if (weaponRateData != null)
        {
            difficultData.NormalDifficultInfo.SlashAmplifier = weaponRateData.Slash;
            difficultData.NormalDifficultInfo.AssaultAmplifier = weaponRateData.Pierce;
            difficultData.NormalDifficultInfo.BlowAmplifier = weaponRateData.Impact;
            difficultData.NormalDifficultInfo.BowAmplifier = weaponRateData.Bow;
            difficultData.NormalDifficultInfo.GunAmplifier = weaponRateData.Gun;
            difficultData.NormalDifficultInfo.MagicAmplifier = weaponRateData.Magic;
            difficultData.NormalDifficultInfo.CureAmplifier = weaponRateData.Healer;
        }

        weaponRateData = hardStageData != null ? LocalDataManager.Instance.TryGetData<StageWeaponRateData>(LocalDataManager.Type.StageWeaponRate, hardStageData.Index) : null;
        if (weaponRateData != null)
        {
            difficultData.HardDifficultInfo.SlashAmplifier = weaponRateData.Slash;
            difficultData.HardDifficultInfo.AssaultAmplifier = weaponRateData.Pierce;
            difficultData.HardDifficultInfo.BlowAmplifier = weaponRateData.Impact;
            difficultData.HardDifficultInfo.BowAmplifier = weaponRateData.Bow;
            difficultData.HardDifficultInfo.GunAmplifier = weaponRateData.Gun;
            difficultData.HardDifficultInfo.MagicAmplifier = weaponRateData.Magic;
            difficultData.HardDifficultInfo.CureAmplifier = weaponRateData.Healer;
        }

        return difficultData;
    }

    /// <summary>
    /// One PartyData per party group, in order, with one entry per slot. A slot holding a card
    /// index of 0 or less, or a card that is not found, is added as null so list positions keep
    /// matching slot positions. CardGroupBonusMpList is read with the same group index, so it needs
    /// at least as many entries as PartyList.
    /// </summary>
    public PartyPage GetPartyPage(StageData stageData)
    {
        PartyPage partyPage = new PartyPage();
        partyPage.PartyPageList = new List<PartyData>();

        int cardIndex = 0;
        PartyData partyData = null;

        for (int groupIndex = 0; groupIndex < Singleton<UserManager>.Instance.UserData.PartyList.Count; ++groupIndex)
        {
            // A group with no members still gets a page, with an empty member list.
            partyData = new PartyData();

            partyData.PartyMemberList = new List<PartyMember>();
            for (int memberIndex = 0; memberIndex < Singleton<UserManager>.Instance.UserData.PartyList[groupIndex].Count; ++memberIndex)
            {
                PartyMember pMember = null;
                cardIndex = Singleton<UserManager>.Instance.UserData.PartyList[groupIndex][memberIndex];
                if (0 < cardIndex)
                {
                    CardData cardData = Singleton<UserManager>.Instance.GetCardData(cardIndex);
                    if (cardData != null)
                    {
                        pMember = new PartyMember();
                        pMember.illustId = cardData.Index.ToString();
                        pMember.attribute = cardData.Attribute;
                        pMember.job = cardData.AttackType;
                        pMember.level = cardData.Level;
                        pMember.grade = cardData.Class;
                        pMember.hp = cardData.Hp;
                        pMember.attack = cardData.Attack;
                    }
                }

                partyData.PartyMemberList.Add(pMember);
            }

			partyData.bonusMP = Singleton<UserManager>.Instance.UserData.CardGroupBonusMpList[groupIndex];
            
            partyPage.PartyPageList.Add(partyData);
        }

        return partyPage;
    }

    /// <summary>
    /// Updates an existing page in place: every member entry is nulled, then refilled from the
    /// current PartyList. Writes go by index and nothing is added or removed, so pPage needs at
    /// least as many groups and slots as the current party list.
    /// </summary>
    public void RefreshPartyPage(StageData stageData, PartyPage pPage)
    {
        for (int groupIndex = 0; groupIndex < pPage.PartyPageList.Count; ++groupIndex)
        {
            for (int memberIndex = 0; memberIndex < pPage.PartyPageList[groupIndex].PartyMemberList.Count; ++memberIndex)
            {
                pPage.PartyPageList[groupIndex].PartyMemberList[memberIndex] = null;
            }
        }

        int cardIndex = 0;
        for (int groupIndex = 0; groupIndex < Singleton<UserManager>.Instance.UserData.PartyList.Count; ++groupIndex)
        {
            for (int memberIndex = 0; memberIndex < Singleton<UserManager>.Instance.UserData.PartyList[groupIndex].Count; ++memberIndex)
            {
                cardIndex = Singleton<UserManager>.Instance.UserData.PartyList[groupIndex][memberIndex];
                if (0 < cardIndex)
                {
                    CardData cardData = Singleton<UserManager>.Instance.GetCardData(cardIndex);
                    if (cardData != null)
                    {
                        pPage.PartyPageList[groupIndex].PartyMemberList[memberIndex] = new PartyMember();
                        pPage.PartyPageList[groupIndex].PartyMemberList[memberIndex].illustId = cardData.Index.ToString();
                        pPage.PartyPageList[groupIndex].PartyMemberList[memberIndex].attribute = cardData.Attribute ;
                        pPage.PartyPageList[groupIndex].PartyMemberList[memberIndex].job = cardData.AttackType;
                        pPage.PartyPageList[groupIndex].PartyMemberList[memberIndex].level = cardData.Level;
                        pPage.PartyPageList[groupIndex].PartyMemberList[memberIndex].grade = cardData.Class;
                        pPage.PartyPageList[groupIndex].PartyMemberList[memberIndex].hp = cardData.Hp;
                        pPage.PartyPageList[groupIndex].PartyMemberList[memberIndex].attack = cardData.Attack;
                    }
                }
            }
            pPage.PartyPageList[groupIndex].bonusMP = Singleton<UserManager>.Instance.UserData.CardGroupBonusMpList[groupIndex];
        }
    }

    /// <summary>
    /// Null for a missing stage row. Monster drops are de-duplicated keeping first-seen order,
    /// while runes and upgrade stones are copied as they are, repeats included; DropMonsterList 5,
    /// 7, 5 gives rewardCard 5, 7.
    /// </summary>
    RewardPage GetRewardPage(StageData stageData)
    {
        if (stageData == null)
        {
            return null;
        }

        RewardPage rewardPage = new RewardPage();
        rewardPage.rewardCard = new List<int>();
        rewardPage.rewardRune = new List<int>();
        rewardPage.rewardUpgradeStone = new List<int>();

        bool isMonsterEquip = true;
        for (int index = 0; index < stageData.DropMonsterList.Count; ++index)
        {
            isMonsterEquip = true;
            for (int i = 0; i < rewardPage.rewardCard.Count; ++i)
            {
                if (rewardPage.rewardCard[i] == stageData.DropMonsterList[index])
                {
                    isMonsterEquip = false;
                    break;
                }
            }

            if (isMonsterEquip == true)
            {
                rewardPage.rewardCard.Add(stageData.DropMonsterList[index]);
            }
        }

        for (int index = 0; index < stageData.DropRuneList.Count; ++index)
        {
            rewardPage.rewardRune.Add(stageData.DropRuneList[index]);
        }

        for (int index = 0; index < stageData.DropUpgradeStoneList.Count; ++index)
        {
            rewardPage.rewardUpgradeStone.Add(stageData.DropUpgradeStoneList[index]);
        }

        return rewardPage;
    }

    /// <summary>
    /// Sends one BP charge request; further calls return at once until the reply comes back.
    /// </summary>
    void RestoreBattlePoint() //부활의 돌 사용
    {
        if (_restoreBattlePoint == true)
            return;

        _restoreBattlePoint = true;

        PacketBpCharge packetBpCharge = new PacketBpCharge();
        Singleton<NetworkManager>.Instance.SendPacket(packetBpCharge, RecvBpCharge, false);
    }

    /// <summary>
    /// Result 0 is success: the server's diamond and BP values replace the local ones, and a
    /// two-item list of Bp then MaxBp is broadcast as RestoredBattlePoint. Any other result changes
    /// nothing here; the pending flag is cleared either way.
    /// </summary>
    void RecvBpCharge(PacketBase packet)
    {        
        PacketBpCharge packetBpCharge = packet as PacketBpCharge;
        if (0 == packetBpCharge.Recv.Result)
        {
            Singleton<UserManager>.Instance.UserData.Diamond = packetBpCharge.Recv.UserDiamond;
            Singleton<UserManager>.Instance.UserData.Bp = packetBpCharge.Recv.UserBp;

            Singleton<PopupManager>.Instance.ShowMessage("Action point has been recovered.", PopupTitle.None, PopupType.OK, null);

            List<int> changeMp = new List<int>();
            changeMp.Add(Singleton<UserManager>.Instance.UserData.Bp);
            changeMp.Add(Singleton<UserManager>.Instance.UserData.MaxBp);
            transform.root.BroadcastMessage("RestoredBattlePoint", changeMp);

            SendBpChargeLog();
        }

        _restoreBattlePoint = false;
    }

    void SendBpChargeLog()
    {
        LogManager.Instance.AddLocalMsg(LogText.My_AP_Restored);
    }

    /// <summary>
    /// Requests a sweep of the selected stage at the selected difficulty; further calls return
    /// until RecvStageSweep runs.
    /// </summary>
    void Sweep()
    {
        if (_sweep == true)
        {
            return;
        }

        _sweep = true;

        PacketStageSweep packetStageSweep = new PacketStageSweep();
        packetStageSweep.Send.StageIndex = StageInfoManager.Instance.GetStageIndex(_selectedLocal, _selectedArea, _selectedStarge, (int)_selectedStargeDifficutylLevel);
        Singleton<NetworkManager>.Instance.SendPacket(packetStageSweep, RecvStageSweep, true);
    }

    void RecvStageSweep(PacketBase packet)
    {
        // Cleared first, so a failed reply still lets another sweep be sent.
        _sweep = false;

        PacketStageSweep packetStageSweep = packet as PacketStageSweep;
        ResultID resultID = (ResultID)packetStageSweep.Recv.Result;
        switch (resultID)
        {
            case ResultID.Succeed:
                {
                    StageInfoManager.Instance.CurrentStageType = StageInfoManager.StageType.Normal;

                    int currentLevev = 0;
                    int currentExp = 0;
                    int earnedLevev = 0;
                    int earnedExp = 0;
                    // Both percentages below use bounds returned for the new level; with bounds
                    // 100 and 200, old exp 120 and new exp 170 give 0.2 and 0.7.
                    Util.User.GetExpData(packetStageSweep.Recv.UserLevel, out currentLevev, out currentExp, out earnedLevev, out earnedExp);

                    RootingData rootingData = new RootingData();

                    // Gains are differences between the server's new totals and the local values,
                    // so UserData must only be overwritten after these lines, as it is further
                    // down.
                    rootingData.Gold = (int)(packetStageSweep.Recv.UserGold - Singleton<UserManager>.Instance.UserData.Gold);
                    rootingData.exp = packetStageSweep.Recv.UserExp - Singleton<UserManager>.Instance.UserData.Exp;
                    rootingData.currentExpPercentage = (float)(Singleton<UserManager>.Instance.UserData.Exp - currentLevev) / (float)(currentExp - currentLevev);
                    rootingData.earnedPercentageExp = (float)(packetStageSweep.Recv.UserExp - earnedLevev) / (float)(earnedExp - earnedLevev);
                    rootingData.levelupCount = packetStageSweep.Recv.UserLevel - Singleton<UserManager>.Instance.UserData.Level;
                    rootingData.guildMaterialCount = packetStageSweep.Recv.UserGuildStuff - Singleton<UserManager>.Instance.UserData.GuildStuff;
                    rootingData.eventCardName = string.Empty;
                    
                    Debug.Log("exp:" + rootingData.exp + " currentExpPercentage:" + rootingData.currentExpPercentage + " earnedPercentageExp:" + rootingData.earnedPercentageExp);

                    // Stays "0" when nothing dropped or the pet row is missing. The drop is read
                    // with element 1 as the Pet table key; element 0 and 2 go to AddPetData below.
                    rootingData.EarnMonsterCardId = "0";
                    if (0 < packetStageSweep.Recv.DropMonster.Count)
                    {
                        PetData petData = LocalDataManager.Instance.TryGetData<PetData>(LocalDataManager.Type.Pet, packetStageSweep.Recv.DropMonster[1]);
                        if (petData != null)
                        {
                            rootingData.EarnMonsterCardId = petData.Index.ToString();
                            rootingData.earnMonstersAttribute = petData.Attribute;
                        }
                    }

                    // Stays "0" when no rune dropped; otherwise element 1 of the drop is shown.
                    rootingData.EarnRuneId = "0";
                    if (0 < packetStageSweep.Recv.DropRune.Count)
                    {
                        rootingData.EarnRuneId = packetStageSweep.Recv.DropRune[1].ToString();
                    }

                    rootingData.EarnedUpgradeStone = new List<EarnedUpgradeStone>();
                    // Each upgrade stone entry is a pair: element 0 the stone index, element 1 the
                    // count.
                    for (int i = 0; i < packetStageSweep.Recv.DropUpgradeStoneList.Count; ++i)
                    {
                        EarnedUpgradeStone earnedUpgradeStone = new EarnedUpgradeStone();
                        earnedUpgradeStone.upgradeStoneIndex = packetStageSweep.Recv.DropUpgradeStoneList[i][0].ToString();
                        earnedUpgradeStone.upgradeStoneCount = packetStageSweep.Recv.DropUpgradeStoneList[i][1];
                        rootingData.EarnedUpgradeStone.Add(earnedUpgradeStone);
                    }

                    Singleton<UserManager>.Instance.UserData.Gold = packetStageSweep.Recv.UserGold;
                    Singleton<UserManager>.Instance.UserData.Level = packetStageSweep.Recv.UserLevel;
                    Singleton<UserManager>.Instance.UserData.Exp = packetStageSweep.Recv.UserExp;
                    Singleton<UserManager>.Instance.UserData.Bp = packetStageSweep.Recv.UserBp;
                    Singleton<UserManager>.Instance.UserData.MaxBp = packetStageSweep.Recv.UserMaxBp;
                    Singleton<UserManager>.Instance.UserData.ChargeBp = packetStageSweep.Recv.ChargeBp;
                    Singleton<UserManager>.Instance.UserData.Gp = packetStageSweep.Recv.UserGp;
                    Singleton<UserManager>.Instance.UserData.GuildStuff = packetStageSweep.Recv.UserGuildStuff;

                    if (0 < packetStageSweep.Recv.DropMonster.Count)
                    {
                        Singleton<UserManager>.Instance.AddPetData(Convert.ToUInt64(packetStageSweep.Recv.DropMonster[0]), packetStageSweep.Recv.DropMonster[1], packetStageSweep.Recv.DropMonster[2], 0);
                    }

                    if (0 < packetStageSweep.Recv.DropRune.Count)
                    {
                        Singleton<UserManager>.Instance.AddRuneData(Convert.ToUInt64(packetStageSweep.Recv.DropRune[0]), packetStageSweep.Recv.DropRune[1], packetStageSweep.Recv.DropRune[2], 0);
                    }

                    for (int i = 0; i < packetStageSweep.Recv.DropUpgradeStoneList.Count; ++i)
                    {
                        // Adds the dropped count to the held count; 3 held plus 2 dropped stores
                        // 5.
                        Singleton<UserManager>.Instance.SetUpgradeStone(packetStageSweep.Recv.DropUpgradeStoneList[i][0], Singleton<UserManager>.Instance.GetUpgradeStoneCount(packetStageSweep.Recv.DropUpgradeStoneList[i][0]) + packetStageSweep.Recv.DropUpgradeStoneList[i][1]);
                    }
                    
                    Singleton<SoundManager>.Instance.PlayFxBGM(SoundManager.BGM.BGM_FX_Stage_Clear);
                    // The popup is made on first use and the same object is reused afterwards.
                    CreatecClearPopup().SendMessage(MessageID.StageMsg.SetClearData.ToString(), rootingData);

                    //  스테이지 클리어 데이터 갱신.
                    UpdateWorldMapInfo();
                }
                break;
            default:
                {
                    // Any non-success result shows an error popup for this packet id and result,
                    // and no user data is changed.
                    Singleton<PopupManager>.Instance.ShowErrorMessage(packet.PacketId, packetStageSweep.Recv.Result);
                }
                break;
        }
    }

    /// <summary>
    /// Loads the ClearPopup prefab through ResourceManager once and parents it under
    /// ClearPopupParent; later calls return the same object.
    /// </summary>
    GameObject CreatecClearPopup()
    {
        if (null == _clearPopup)
        {
            _clearPopup = Singleton<ResourceManager>.Instance.GetGameObject(ResourceType.GameObject.UI_Prefab, "ClearPopup");
            // Assigning transform.parent keeps the world transform, which changes localScale, so
            // it is reset to one afterwards.
            _clearPopup.transform.parent = ClearPopupParent;
            _clearPopup.transform.localScale = Vector3.one;
        }

        return _clearPopup;
    }
}
