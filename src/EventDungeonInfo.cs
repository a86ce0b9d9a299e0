/*
 * Serves event dungeons from a cache built from a server list of event ids and clear levels,
 * combined with the locally stored event stage table. Each public request stores its argument in a
 * field. If the cache is still null, it fetches the list first and passes a private method as the
 * callback, which redoes the work with the stored argument once a reply succeeds. The cache maps
 * each event id to its stages keyed by difficulty, and lookups in it feed UI data that is
 * broadcast to everything under the root. StartDungeon copies the chosen stage into
 * StageInfoManager and then loads the "Loading" scene.
 */
using System.Collections.Generic;

using UnityEngine;

public class EventDungeonInfo : BaseDungeonInfo {

    /// <summary>
    /// Parameterless callback run once a successful event list reply has rebuilt the cache.
    /// </summary>
    public delegate void RequestEventDungeonDataDelegate();
    
    /// <summary>
    /// Maps an event id to that event's stages keyed by difficulty. It stays null until a reply
    /// succeeds, and every public method uses the null check as its "loaded" test.
    /// </summary>
    private Dictionary<int, Dictionary <Type_StageDifficultyLevelIndex, EventStageData>>   _eventDungeonStageDataList    = null;
    
    /// <summary>
    /// Maps an event id to the clear level the server reports; StartDungeon treats 0 as never
    /// cleared. Its keys match those of the stage cache, because both are built from the same
    /// reply.
    /// </summary>
    private Dictionary<int, int>                _eventDungeonList                       = new Dictionary<int, int>();

    /// <summary>
    /// Kept in fields so the methods run after an asynchronous fetch still have the caller's
    /// arguments.
    /// </summary>
    private int                                 _localIndex                             = 0;
    private int                                 _requestDungeonId                       = 0;
    /// <summary>
    /// Only one pending callback is held, so a second fetch started before the first reply replaces
    /// it.
    /// </summary>
    private RequestEventDungeonDataDelegate     _requestEventDungeonDataDelegate        = null;

    public override void RequestDungeon(int localIndex) {
        _localIndex = localIndex;

        // The first call fetches the list and shows it when it arrives; later calls reuse the
        // cache.
        if (null == _eventDungeonStageDataList) {
            RequestEventDungeonData(SendEventDungeon);
        } else {
            SendEventDungeon();
        }
    }

    public override void RequestDungeonStageData(int dungeonId) {
        _requestDungeonId = dungeonId;

        // With the cache loaded the lookup runs now; otherwise the else branch fetches and then
        // calls this method again through NetRecvRequestDungeonStageData.
        if (null != _eventDungeonStageDataList) {
            Dictionary<Type_StageDifficultyLevelIndex, EventStageData>   eventDungeonStageDataList = null;
            _eventDungeonStageDataList.TryGetValue(_requestDungeonId, out eventDungeonStageDataList);

            if (null != eventDungeonStageDataList) {
                EventStageData                  eventStageData = null;
                // An event without an Easy stage produces no message. The Easy stage also supplies
                // the reward lists and the attribute for the page.
                eventDungeonStageDataList.TryGetValue(Type_StageDifficultyLevelIndex.Easy, out eventStageData);

                if (null != eventStageData) {
                    // Difficulties missing from the table keep index 0.
                    int     easyIndex = 0;
                    int     normalIndex = 0;
                    int     hardIndex = 0;
                    int     veryhardIndex = 0;
                
                    EventStageData  data = null;
                    if (eventDungeonStageDataList.TryGetValue(Type_StageDifficultyLevelIndex.Easy, out data)) {
                        easyIndex = data.Index;
                    }
                    if (eventDungeonStageDataList.TryGetValue(Type_StageDifficultyLevelIndex.Normal, out data)) {
                        normalIndex = data.Index;
                    }
                    if (eventDungeonStageDataList.TryGetValue(Type_StageDifficultyLevelIndex.Hard, out data)) {
                        hardIndex = data.Index;
                    }
                    if (eventDungeonStageDataList.TryGetValue(Type_StageDifficultyLevelIndex.VeryHard, out data)) {
                        veryhardIndex = data.Index;
                    }
                        
                    // The clear-level lookup cannot miss, because the id was just found in the
                    // stage cache, whose keys match _eventDungeonList.
                    SelectData  selectData = new SelectData() { 
                        DungeonType     = Type_Dungeon.EventDungeon, 
                        Ddata           = GetDifficultData(_eventDungeonList[_requestDungeonId], easyIndex, normalIndex, hardIndex, veryhardIndex), 
                        Ppage           = GetPartyPage(), 
                        Rpage           = GetRewardPage(eventStageData.DropMonsterList, eventStageData.DropRuneList, eventStageData.DropUpgradeStoneList) 
                    };  
                    // Each difficulty's cost comes from GetNeedAp, so a missing difficulty shows
                    // 0.
                    selectData.Ddata.EasyDifficultInfo.Bp = GetNeedAp(Type_StageDifficultyLevelIndex.Easy, eventDungeonStageDataList);
                    selectData.Ddata.NormalDifficultInfo.Bp = GetNeedAp(Type_StageDifficultyLevelIndex.Normal, eventDungeonStageDataList);
                    selectData.Ddata.HardDifficultInfo.Bp = GetNeedAp(Type_StageDifficultyLevelIndex.Hard, eventDungeonStageDataList);
                    selectData.Ddata.VeryhardDifficultInfo.Bp = GetNeedAp(Type_StageDifficultyLevelIndex.VeryHard, eventDungeonStageDataList);
                    selectData.Ddata.Attribute = eventStageData.Attribute;
                    selectData.Ddata.stageName = "Special Event";
                        
                    transform.root.BroadcastMessage(MessageID.WorldmapMsg.setCharacterSelectPage_eventDungeon.ToString(), selectData);
                }
            }
        } else {
            RequestEventDungeonData(NetRecvRequestDungeonStageData);
        }
    }

    private void NetRecvRequestDungeonStageData() {
        // Re-enters with the id stored before the fetch; after a failed reply this is never
        // reached.
        RequestDungeonStageData(_requestDungeonId);
    }

    public override void StartDungeon() {
        // Owning fewer than five cards blocks entry with a popup before any lookup is made.
        if (5 > Singleton<UserManager>.Instance.GetCardList().Count) {
            Singleton<PopupManager>.Instance.ShowMessage(PopupNumber.StageEnter_NotEnoughPartyMember);
            return;
        }
        
        // If the cache, the event id or the stage at the selected difficulty is missing, the call
        // returns without a message and loads no scene.
        if (null != _eventDungeonStageDataList) {
            Dictionary<Type_StageDifficultyLevelIndex, EventStageData>   eventDungeonStageDataList = null;
            _eventDungeonStageDataList.TryGetValue(_requestDungeonId, out eventDungeonStageDataList);

            if (null != eventDungeonStageDataList) {
                EventStageData                  eventStageData = null;
                // The difficulty comes from _selectedStageDifficultyLevelIndex and the party from
                // _selectedUserCardGroup, which this class reads but never sets.
                eventDungeonStageDataList.TryGetValue(_selectedStageDifficultyLevelIndex, out eventStageData);
            
                if (null != eventStageData) {
                    StageInfoManager.Instance.StageEventDungeon.SelectedIndex = eventStageData.Index;
                    StageInfoManager.Instance.SelectedUserCardGroupIndex = _selectedUserCardGroup;
                    StageInfoManager.Instance.SelectedDifficultyLevelIndex = _selectedStageDifficultyLevelIndex;
                    StageInfoManager.Instance.SelectedBp = eventStageData.UseBp;
                    StageInfoManager.Instance.StageEventDungeon.ResourceNumber           = eventStageData.ResourceIndex;
                    StageInfoManager.Instance.CurrentStageType                           = StageInfoManager.StageType.EventDungeon;
                    // Records the scene to return to after the dungeon.
                    StageInfoManager.Instance.DungeonBeginScene = Singleton<SceneManager>.Instance.CurrentSceneName;
                
                    // First-clear rewards are written only while the event's clear level is 0;
                    // otherwise these fields are left as they were.
                    if (0 == _eventDungeonList[_requestDungeonId]) {
                        StageInfoManager.Instance.StageEventDungeon.FirstClearGold        = eventStageData.FirstGold;
                        StageInfoManager.Instance.StageEventDungeon.FirstClearMedal         = eventStageData.FirstMedal;
                        StageInfoManager.Instance.StageEventDungeon.FirstClearDiamond     = eventStageData.FirstDiamond;
                    }

                    // Reset first, so a stage without a weapon-rate row runs with the reset values
                    // rather than those of a previous stage.
                    StageInfoManager.Instance.ResetWeaponTypeAmplifier();
                
                    // The weapon-rate row is keyed by the stage index, the same value stored as
                    // SelectedIndex.
                    StageWeaponRateData     stageWeaponRateData = LocalDataManager.Instance.TryGetData<StageWeaponRateData>(LocalDataManager.Type.StageWeaponRate, eventStageData.Index);
                    if (null != stageWeaponRateData) {
                        StageInfoManager.Instance.WeaponTypeAmplifier[Type_Job.Slash]    = stageWeaponRateData.Slash;
                        StageInfoManager.Instance.WeaponTypeAmplifier[Type_Job.Pierce]   = stageWeaponRateData.Pierce;
                        StageInfoManager.Instance.WeaponTypeAmplifier[Type_Job.Impact]   = stageWeaponRateData.Impact;
                        StageInfoManager.Instance.WeaponTypeAmplifier[Type_Job.Bow]      = stageWeaponRateData.Bow;
                        StageInfoManager.Instance.WeaponTypeAmplifier[Type_Job.Gun]      = stageWeaponRateData.Gun;
                        StageInfoManager.Instance.WeaponTypeAmplifier[Type_Job.Magic]    = stageWeaponRateData.Magic;
                        StageInfoManager.Instance.WeaponTypeAmplifier[Type_Job.Healer]   = stageWeaponRateData.Healer;
                    }
                    
                    // The stage starts only after this scene change, so all the values above must
                    // be set before it.
                    Singleton<SceneManager>.Instance.LoadScene("Loading");
                }
            }
        }
    }

    /// <summary>
    /// Only broadcasts the reward page for the given difficulty. It does nothing before the cache
    /// loads, or for an unknown id or difficulty.
    /// </summary>
    public override void SetStageDifficulty(Type_StageDifficultyLevelIndex index) {
        if (null == _eventDungeonStageDataList) {
            return;
        }

        Dictionary<Type_StageDifficultyLevelIndex, EventStageData>   eventDungeonStageDataList = null;
        _eventDungeonStageDataList.TryGetValue(_requestDungeonId, out eventDungeonStageDataList);
    
        if (null != eventDungeonStageDataList) {
            EventStageData                  eventStageData;
            eventDungeonStageDataList.TryGetValue(index, out eventStageData);

            if (null != eventStageData) {
                transform.root.BroadcastMessage(MessageID.WorldmapMsg.SetRewardPopupData.ToString(), GetRewardPage(eventStageData.DropMonsterList, eventStageData.DropRuneList, eventStageData.DropUpgradeStoneList));
            }
        }
    }

    /// <summary>
    /// Sends the list request and keeps the callback to run on a successful reply.
    /// </summary>
    public void RequestEventDungeonData(RequestEventDungeonDataDelegate requestEventDungeonDataDelegate) {
        _requestEventDungeonDataDelegate                        = requestEventDungeonDataDelegate;
        
        Singleton<NetworkManager>.Instance.SendPacket(new PacketGetEventDungeonList(), RecvGetEventDungeonList, false);
    }

    private void RecvGetEventDungeonList(PacketBase packet) {
        // The old cache is dropped before the result is checked. A failed reply (nonzero Result or
        // a null list) therefore leaves the cache null and the pending callback uncalled, and the
        // next public call fetches again.
        _eventDungeonStageDataList = null;
        _eventDungeonList.Clear();

        PacketGetEventDungeonList packetGetEventDungeonList         = packet as PacketGetEventDungeonList;
        // A Result of 0 means success.
        if (0 == packetGetEventDungeonList.Recv.Result) {
            int eventId             = 0;
            int eventClearLevel     = 0;
            
            if (null != packetGetEventDungeonList.Recv.EventDungeonList) {
                for (int i = 0; i < packetGetEventDungeonList.Recv.EventDungeonList.Length; i++) {
                    // Each row is an int array read at the packet's column constants.
                    eventId             = packetGetEventDungeonList.Recv.EventDungeonList[i][PacketGetEventDungeonList.EventDungeonList_EventId];
                    eventClearLevel     = packetGetEventDungeonList.Recv.EventDungeonList[i][PacketGetEventDungeonList.EventDungeonList_StageLevelIndex];
                    // Dictionary.Add throws if the reply lists the same event id twice.
                    _eventDungeonList.Add(eventId, eventClearLevel);
                }
                
                
                _eventDungeonStageDataList  = new Dictionary<int, Dictionary <Type_StageDifficultyLevelIndex, EventStageData>>();

                foreach (KeyValuePair<int, int> pair in _eventDungeonList) {
                    Dictionary <Type_StageDifficultyLevelIndex, EventStageData>     list    = new Dictionary <Type_StageDifficultyLevelIndex, EventStageData>();
                    // Scans the whole local EventStage table for this event's rows and keys them
                    // by difficulty. Two rows of one event with the same difficulty make Add
                    // throw, and an event with no rows still gets an empty map.
                    List<EventStageData>                                            list2   = LocalDataManager.Instance.TryGetList<EventStageData>(LocalDataManager.Type.EventStage);
                    
                    for (int j = 0; j < list2.Count; j++) {    
                        if (list2[j].EventId == pair.Key) {
                            list.Add(list2[j].DifficultyIndex, list2[j]);
                        }    
                    }
                    
                    _eventDungeonStageDataList.Add(pair.Key, list);
                }
                
                if (null != _requestEventDungeonDataDelegate) {
                    // Invoked only after the cache is complete, so the callback sees the new data;
                    // it is then cleared so it runs once.
                    _requestEventDungeonDataDelegate();
                    _requestEventDungeonDataDelegate = null;
                }
            }
        }
    }

    /// <summary>
    /// Finds the first cached event whose Easy stage has the requested local index and broadcasts
    /// its summary; if none matches, nothing is sent.
    /// </summary>
    private void SendEventDungeon() {
        if (null == _eventDungeonStageDataList) {
            return;
        }
        
        if (0 < _eventDungeonStageDataList.Count) {
            // Dictionary value order is not specified, so if two events share a local index, which
            // one gets picked is not defined.
            Dictionary<int, Dictionary<Type_StageDifficultyLevelIndex, EventStageData>>.ValueCollection.Enumerator    etr = _eventDungeonStageDataList.Values.GetEnumerator();
            while (etr.MoveNext()) {
                EventStageData                                                              eventStageData          = null;
                etr.Current.TryGetValue(Type_StageDifficultyLevelIndex.Easy, out eventStageData);

                if (null != eventStageData) {
                    if (_localIndex == eventStageData.LocalIndex) {
                        EventDungeonData    eventDungeonData = new EventDungeonData();
                        // ClearProgress carries the server's clear level for this event.
                        eventDungeonData.ClearProgress      = _eventDungeonList[eventStageData.EventId];
                        eventDungeonData.EachDiffNeedAP = new int[4];
                        // Fills one cost per difficulty; if Easy is 1, enum values 1 to 4 fill
                        // slots 0 to 3, and a missing difficulty gets 0 from GetNeedAp.
                        for (Type_StageDifficultyLevelIndex i = Type_StageDifficultyLevelIndex.Easy; (int)i < 5; i++) {
                            eventDungeonData.EachDiffNeedAP[(int)i - 1] = GetNeedAp(i, etr.Current);
                        }
                        eventDungeonData.EventDungeonId     = eventStageData.EventId;
                                                        
                        // DontRequireReceiver stops Unity from reporting an error when no object
                        // under the root handles this message.
                        transform.root.BroadcastMessage(MessageID.WorldmapMsg.SetEventDungeonData.ToString(), eventDungeonData, SendMessageOptions.DontRequireReceiver);
                        // Stops after the first match.
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns the UseBp cost of the stage at the given difficulty in the passed map. It returns 0
    /// when that difficulty is absent or the cache is not loaded.
    /// </summary>
    private int GetNeedAp(Type_StageDifficultyLevelIndex levelIndex, Dictionary <Type_StageDifficultyLevelIndex, EventStageData> eventDungeonStageDataList) {
        int     value = 0;
        
        if (null != _eventDungeonStageDataList) {
            EventStageData  data = null;
            
            eventDungeonStageDataList.TryGetValue(levelIndex, out data);

            if (null != data) {
                value = data.UseBp;
            }
        }
            
        return value;
    }
}
