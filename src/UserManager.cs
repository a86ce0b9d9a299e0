/*
 * Keeps the signed-in player's state in one singleton and loads it from the servers. Login runs
 * through a platform call, then an HTTP login or sign-up, then a socket connection to the game
 * server, whose login reply replaces UserData and the server constants. RequsetDataList then fires
 * eight list requests. Their chunked or paged replies fill the card, pet and rune dictionaries and
 * the counts in UserData, and each list calls its own registered delegate when it finishes. Update
 * fires the overall completion delegate once the network manager's message counters reach zero.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using JsonFx.Json;

public partial class UserManager : Singleton<UserManager>
{
    /// <summary>
    /// Filled by RequestGameServerConnect only after a successful connect.
    /// </summary>
    public struct ServerInfo
    {
        public string Name;
        public string IP;
        public int Port;
    }

    // 서버용 상수
    public enum ConstType
    {
        /// <summary>
        /// SetConsts maps the server's constant list by position onto these values, so the
        /// numbering must match the order the server sends them in: element 0 is BPChargePerSecond,
        /// 1 is BPChargeGemValue and 2 is StageContinueGemValue.
        /// </summary>
        BPChargePerSecond = 0,
        BPChargeGemValue,
        StageContinueGemValue,
    }

    // 서버에 요청하는 데이터 ID
    enum RequestDataId
    {
        /// <summary>
        /// Keys for _recvDelegateDic and _checkRequestNumber. Each list request family uses its own
        /// entry.
        /// </summary>
        CardList,
        MonsterList,
        RuneList,
        UltimateBookList,
        UpgradeStoneList,
        WorldClearedList,
        GuildInfo,
        BlockList
    }


    /// <summary>
    /// Its Id doubles as UUID, the key sent in every HTTP login, sign-up and game-server login.
    /// </summary>
    public JALVEDORAccountInfo JALVEDORInfo      = new JALVEDORAccountInfo();

    /// <summary>
    /// Chunk size used by GetSplitIdList. With 45 ids, three info requests go out carrying 20, 20
    /// and 5 ids.
    /// </summary>
    const int _requestDataPage = 20;    // 한번에 서버에서 받아오는 카드,몬스다,룬 개수
    /// <summary>
    /// Set by RequsetDataList and cleared by Update or Reset. While it is true, Update polls the
    /// network counters every frame.
    /// </summary>
    bool _packetCheck = false;          // 패킷 보낸만큼 받아왔는지 체크


    public ServerInfo CurrentServerInfo = new ServerInfo(); // 현재 서버 정보
    /// <summary>
    /// Filled only by SetConsts. GetConsts reads 0 for any type not yet received.
    /// </summary>
    public Dictionary<ConstType, int> Consts = new Dictionary<ConstType, int>(); // 서버용 상수

    /// <summary>
    /// RecvLogin replaces this object as a whole, so code holding an older reference keeps the old
    /// object.
    /// </summary>
    private UserData _userData = new UserData();
    /// <summary>
    /// 유저 정보 데이터<br/>
    /// 로컬로 줬다가 다시 받았을 경우 새로운 UserData로 재정의 해야됨 UserManager.Instance.UserData = UserData
    /// </summary>
    public UserData UserData
    {
        get { return _userData; }
        set { _userData = value; }
    }

    /// <summary>
    /// Cards are keyed by their table index, so the player holds at most one card per index. Pets
    /// and runes are keyed by their server serial, so several of them can share one table index.
    /// </summary>
    Dictionary<int, CardData> _cardDic = new Dictionary<int, CardData>();
    Dictionary<ulong, PetData> _petDic = new Dictionary<ulong, PetData>();
    Dictionary<ulong, RuneData> _runeDic = new Dictionary<ulong, RuneData>();
    /// <summary>
    /// Each getter returns a new list, so adding to it or removing from it leaves the dictionary
    /// alone. The entries are the same objects the dictionary holds, so editing them edits the
    /// cache.
    /// </summary>
    public List<CardData> GetCardList()
    {
        return new List<CardData>(_cardDic.Values);
    }

    public List<PetData> GetPetList()
    {
        return new List<PetData>(_petDic.Values);
    }
    public List<RuneData> GetRuneList()
    {
        return new List<RuneData>(_runeDic.Values);
    }

    /// <summary>
    /// Reads through JALVEDORInfo.Id, so before a platform login sets a new id it falls back to the
    /// id saved in PlayerPrefs.
    /// </summary>
    public string UUID
    {
        get { return JALVEDORInfo.Id; }
    }

    /// <summary>
    /// Set from the HTTP login reply and again in RequestGameServerConnect.
    /// </summary>
    public int UserId { get; set; }
    public string AuthToken { get; set; }

    public int CountinueCount { get; set; }

    public int Attend_Check_Count { get; set; }
    public int Attend_Count { get; set; }
    public int Attend_Month { get; set; }
    public int Attend_Year { get; set; }

    /// <summary>
    /// Stored as 1 or 0 in PlayerPrefs. An unset key reads as enabled.
    /// </summary>
    public bool IsEnableSupportRequest
    {
        get { return 1 == PlayerPrefs.GetInt("IsEnableSupportRequest", 1); }
        set { PlayerPrefs.SetInt("IsEnableSupportRequest", value ? 1 : 0); }
    }
    public bool IsEnableGuildSupportRequest
    {
        get { return 1 == PlayerPrefs.GetInt("IsEnableGuildSupportRequest", 1); }
        set { PlayerPrefs.SetInt("IsEnableGuildSupportRequest", value ? 1 : 0); }
    }


    /// <summary>
    /// RecvBlockList replaces this whole list. AddBlockUser and RemoveBlockUser edit it in place.
    /// </summary>
    private List<int> _blockUserList = new List<int>();

    #region UnityEvent
    void Awake()
    {
        CountinueCount = 0;
    }

    /// <summary>
    /// Finishes the RequsetDataList batch. Once both NetworkManager message counters are zero, the
    /// completion delegate runs once and the flag drops, so later frames do nothing until the next
    /// batch is armed.
    /// </summary>
    void Update()
    {
        // 데이터 서버 패킷을 다 보냈는지 체크
        if (_packetCheck)
        {
            // Both counters must be zero in the same frame. A reply that queues a follow-up
            // request keeps the batch open.
            if ((0 == Singleton<NetworkManager>.Instance.SentMessageCount) && (0 == Singleton<NetworkManager>.Instance.SendMessageCount))
            {
                if (null != _userDataRecvCompleteDelegate)
                {
                    Debug.Log("_userDataRecvCompleteDelegate");
                    _userDataRecvCompleteDelegate();
                }
                _packetCheck = false;
            }
        }
    }
    #endregion
    #region Public UserData Function

    /// <summary>
    /// 파티 카드 아이디 리스트 가져옴
    /// </summary>
    /// <param name="groupIndex"></param>
    /// <returns></returns>
    public List<int> GetCardGroupIdList(int groupIndex)
    {
        // Returns the stored list itself, not a copy, so changes to it change the party. An index
        // outside PartyList throws.
        return _userData.PartyList[groupIndex];
    }

    // 모든 데이터 삭제
    public void Reset()
    {
        // Clears the cached cards, pets, runes and block list, and stops the pending completion
        // check. UserData, the constants, the gifts and the registered per-list delegates are left
        // as they are.
        _packetCheck = false;
        CountinueCount = 0;

        _cardDic.Clear();
        _petDic.Clear();
        _runeDic.Clear();

        _blockUserList.Clear();
    }
    #region User Data Server
    /// <summary>
    /// Adds a level-1 card with no ultimate count and no pet. If the card is already held, its
    /// level and ultimate count are set back to 1 and 0 instead.
    /// </summary>
    public CardData CreateNewCard(int index)
    {
        return AddCardData(index, 1, 0, 0, null);
    }
    /// <summary>
    /// 유저의 카드 정보를 넣어줌  (로컬에 ID에 해당하는 테이블을 기준으로 넣어줌)
    /// </summary>
    /// <param name="index">Card ID</param>
    /// <param name="level">Lv</param>
    /// <param name="Ultimatiecount">Upgrade</param>
    /// <returns></returns>
    /// <param name="monster">MonsterIndex</param>
    public CardData AddCardData(int index, int level, int ultimatieCount, ulong monster = 0, List<ulong> runeList = null)
    {
        // A new card starts from a copy of its table row, so the shared table template is not
        // changed. An index with no table row adds nothing and returns null. A card already held
        // only gets its level and ultimate count updated; its pet and rune list stay as they were.
        CardData data = null;
        if (!_cardDic.TryGetValue(index, out data))
        {
            //  데이터가 없을경우 테이블에서 읽어오기
            CardData temp = LocalDataManager.Instance.TryGetData<CardData>(LocalDataManager.Type.Card, index);
            if (null != temp)
            {
                data = temp.Copy();
                data.Level = level;
                data.UltimateCount = ultimatieCount;
                data.PetId = monster;
                // When runeList is null, the rune list from the table copy is kept.
                if (null != runeList)
                {
                    data.RuneList = runeList;
                }
                _cardDic.Add(index, data);
            }
        }
        else
        {
            data.Level = level;
            data.UltimateCount = ultimatieCount;
        }
        return data;
    }
    /// <summary>
    /// 유저의 펫 정보를 넣어줌  (로컬에 ID에 해당하는 테이블을 기준으로 넣어줌)
    /// </summary>
    /// <param name="Index"></param>
    /// <param name="Serial"></param>
    /// <param name="Size"></param>
    public void AddPetData(ulong Serial, int Index, int Size, int Card = 0)
    {
        // Keyed by serial. A serial already present is left untouched, even if Index, Size or Card
        // differ. An Index with no table row adds nothing.
        PetData petData = null;
        if (!_petDic.TryGetValue(Serial, out petData))
        {
            //  데이터가 없을경우 테이블에서 읽어오기
            PetData temp = LocalDataManager.Instance.TryGetData<PetData>(LocalDataManager.Type.Pet, Index);
            if (null != temp)
            {
                petData = temp.Copy();
                petData.Id = Serial;
                // Card is the table index of the card this pet is attached to; 0 means not
                // attached, as RemoveCard shows.
                petData.Size = Size;
                petData.Card = Card;
                _petDic.Add(petData.Id, petData);
            }
        }
    }
    /// <summary>
    /// 유저의 룬 정보를 넣어줌  (로컬에 ID에 해당하는 테이블을 기준으로 넣어줌)
    /// </summary>
    /// <param name="serial"></param>
    /// <param name="index"></param>
    /// <param name="power"></param>
    public void AddRuneData(ulong serial, int index, int power, int card = 0)
    {
        // Same rule as AddPetData: an existing serial is not updated, and a missing table row adds
        // nothing.
        if (!_runeDic.ContainsKey(serial))
        {
            //  데이터가 없을경우 테이블에서 읽어오기
            RuneData temp = LocalDataManager.Instance.TryGetData<RuneData>(LocalDataManager.Type.Rune, index);
            if (null != temp)
            {
                RuneData data = temp.Copy();
                data.Id = serial;
                data.Power = power;
                data.Card = card;
                _runeDic.Add(data.Id, data);
            }
        }
    }

    /// <summary>
    /// Linear scan. The list may hold duplicates, because AddBlockUser does not check for them.
    /// </summary>
    public bool IsBlockUser(int userId)
    {
        bool isBlock = false;
        for (int i = 0; i < _blockUserList.Count; i++)
        {
            if (_blockUserList[i] == userId)
            {
                isBlock = true;
                break;
            }
        }
        return isBlock;
    }

    /// <summary>
    /// Appends without checking for an existing entry.
    /// </summary>
    public void AddBlockUser(int userId)
    {
        _blockUserList.Add(userId);
    }

    /// <summary>
    /// Removes only the first matching entry.
    /// </summary>
    public void RemoveBlockUser(int userId)
    {
        for (int i = 0; i < _blockUserList.Count; i++)
        {
            if (_blockUserList[i] == userId)
            {
                _blockUserList.RemoveAt(i);
                break;
            }
        }
    }

    /// <summary>
    /// 업그레이드 강화석 갯수 리턴
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public int GetUpgradeStoneCount(int index)
    {
        int count = 0;
        // An index that is not in the dictionary leaves count at 0, so absent items read as zero.
        _userData.UpgradeStoneIndexDic.TryGetValue(index, out count);
        return count;
    }

    /// <summary>
    /// 강화 비급 갯수 리턴
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public int GetUltimateBookCount(int index)
    {
        int count = 0;
        _userData.UltimateBookIndexDic.TryGetValue(index, out count);
        return count;
    }

    /// <summary>
    /// 최근 클리어한 스테이지 정보
    /// </summary>
    /// <param name="local"></param>
    /// <param name="area"></param>
    /// <param name="stage"></param>
    public void GetLastCleardStageInfo(out int local, out int area, out int stage)
    {
        // All three outputs stay 0 when nothing has been cleared.
        local = 0;
        area = 0;
        stage = 0;
        SortedDictionary<int, SortedDictionary<int, SortedDictionary<int, int>>> localList = _userData.ClearedStageInfo;
        if (0 == localList.Count)
        {
            return;
        }
        // The dictionaries are sorted by key, so the last key at each level is the highest. With
        // locals {1, 3}, areas {2, 5} under local 3 and stages {1, 4} under area 5, the result is
        // 3, 5, 4.
        List<int> localKeyList = new List<int>(localList.Keys);
        local = localKeyList[localKeyList.Count - 1];
        SortedDictionary<int, SortedDictionary<int, int>> areaList = null;
        if (localList.TryGetValue(local, out areaList))
        {
            List<int> areaKeyList = new List<int>(areaList.Keys);
            area = areaKeyList[areaKeyList.Count - 1];
            SortedDictionary<int, int> stageList = null;
            if (areaList.TryGetValue(area, out stageList))
            {
                List<int> stageKeyList = new List<int>(stageList.Keys);
                stage = stageKeyList[stageKeyList.Count - 1];
            }
        }
    }

    /// <summary>
    /// 업그레이드 강화석 세팅
    /// </summary>
    /// <param name="index"></param>
    /// <param name="count"></param>
    public void AddUpgradeStone(int index, int count)
    {
        // The index must be positive; 0 or a negative index is ignored. The count is added to what
        // is held, so 3 held plus 2 gives 5. The count is not checked, so a negative value lowers
        // the total.
        if (0 < index)
        {
            if (_userData.UpgradeStoneIndexDic.ContainsKey(index))
            {
                _userData.UpgradeStoneIndexDic[index] += count;
            }
            else
            {
                _userData.UpgradeStoneIndexDic.Add(index, count);
            }
        }
    }

    /// <summary>
    /// 업그레이드 갯수 세팅 (갯수 추가 X)
    /// </summary>
    /// <param name="index"></param>
    /// <param name="count"></param>
    public void SetUpgradeStone(int index, int count)
    {
        // Overwrites instead of adding: with 3 held, a count of 2 gives 2. The paged server reply
        // uses this, so fetching again replaces the counts rather than doubling them.
        if (0 < index)
        {
            if (_userData.UpgradeStoneIndexDic.ContainsKey(index))
            {
                _userData.UpgradeStoneIndexDic[index] = count;
            }
            else
            {
                _userData.UpgradeStoneIndexDic.Add(index, count);
            }
        }
    }

    /// <summary>
    /// 강화 비급 갯수 세팅
    /// </summary>
    /// <param name="index"></param>
    /// <param name="count"></param>
    public void AddUltimateBook(int index, int count)
    {
        // Same adding rule as AddUpgradeStone, for ultimate books.
        if (0 < index)
        {
            if (_userData.UltimateBookIndexDic.ContainsKey(index))
            {
                _userData.UltimateBookIndexDic[index] += count;
            }
            else
            {
                _userData.UltimateBookIndexDic.Add(index, count);
            }
        }
    }

    /// <summary>
    /// 강화 비급 갯수 세팅 (갯수 추가 X)
    /// </summary>
    /// <param name="index"></param>
    /// <param name="count"></param>
    public void SetUltimateBook(int index, int count)
    {
        // Same overwrite rule as SetUpgradeStone; RecvGetUltimateBookList relies on it.
        if (0 < index)
        {
            if (_userData.UltimateBookIndexDic.ContainsKey(index))
            {
                _userData.UltimateBookIndexDic[index] = count;
            }
            else
            {
                _userData.UltimateBookIndexDic.Add(index, count);
            }
        }
    }

    /// <summary>
    /// 카드 제거
    /// </summary>
    /// <param name="id"></param>
    public void RemoveCard(int index)
    {
        // Party slots that hold this card are set to 0 rather than removed, so every party keeps
        // its length. 0 is the empty-slot value that GetPlayCardGroupList later fills.
        for (int i = 0; i < _userData.PartyList.Count; i++)
        {
            for (int j = 0; j < _userData.PartyList[i].Count; j++)
            {
                if (_userData.PartyList[i][j] == index)
                {
                    _userData.PartyList[i][j] = 0;
                }
            }
        }
        CardData data = null;
        if (_cardDic.TryGetValue(index, out data))
        {
            // Unlinks the card's runes and its pet by setting their Card back to 0 before the card
            // itself is dropped.
            for (int j = 0; j < data.RuneList.Count; j++)
            {
                // Rune serials on the card that are no longer in the rune dictionary return null
                // and are skipped.
                RuneData rune = UserManager.Instance.GetRuneData(data.RuneList[j]);
                if (null != rune)
                {
                    rune.Card = 0;
                }
            }
            PetData petData = UserManager.Instance.GetPetData(data.PetId);
            if (null != petData)
            {
                petData.Card = 0;
            }
            // The card is removed under data.Index, the index stored on the card itself.
            _cardDic.Remove(data.Index);
        }
    }

    /// <summary>
    /// 펫 제거
    /// </summary>
    /// <param name="id"></param>
    public void RemoveMonster(ulong id)
    {
        // Removing a pet or a rune does not change PetId or RuneList on the card it was attached
        // to.
        if (_petDic.ContainsKey(id))
        {
            _petDic.Remove(id);
        }
    }

    /// <summary>
    /// 룬 제거
    /// </summary>
    /// <param name="id"></param>
    public void RemoveRune(ulong id)
    {
        if (_runeDic.ContainsKey(id))
        {
            _runeDic.Remove(id);
        }
    }

    /// <summary>
    /// 인덱스에 해당하는 유저의 카드 데이터 정보
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public CardData GetCardData(int index)
    {
        // Returns null for an index the player does not hold.
        CardData data = null;
        _cardDic.TryGetValue(index, out data);
        return data;
    }

    /// <summary>
    /// 아이디에 해당하는 유저의 펫 데이터 정보
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public PetData GetPetData(ulong id)
    {
        PetData data = null;
        _petDic.TryGetValue(id, out data);
        return data;
    }

    /// <summary>
    /// 인덱스에 해당하는 유저의 펫 데이터 정보
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public PetData GetPetDataByIndex(int index)
    {
        // Linear scan that returns the first pet with this table index in dictionary enumeration
        // order, or null. When several pets share the index, which one is returned is not fixed by
        // the index.
        PetData data = null;
        foreach (PetData temp in _petDic.Values)
        {
            if (index == temp.Index)
            {
                data = temp;
                break;
            }
        }
        return data;
    }

    /// <summary>
    /// 아이디에 해당하는 유저의 룬 데이터 정보
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public RuneData GetRuneData(ulong id)
    {
        RuneData data = null;
        _runeDic.TryGetValue(id, out data);
        return data;
    }

    public int GetRuneCount(int index)
    {
        int count = 0;
        // Counts the runes whose table index matches, and logs every entry it checks.
        foreach (KeyValuePair<ulong, RuneData> keyValue in _runeDic)
        {
            Debug.Log("keyValue.Value.Index:" + keyValue.Value.Index + " index:" + index);
            if (keyValue.Value.Index == index)
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// 이미 파티에 참여했는지 여부
    /// </summary>
    /// <param name="cardIndex"></param>
    /// <returns></returns>
    public bool CheckJoinedParty(int cardIndex)
    {
        // True if the card index sits in any slot of any party.
        for (int i = 0; i < _userData.PartyList.Count; i++)
        {
            for (int j = 0; j < _userData.PartyList[i].Count; j++)
            {
                if (_userData.PartyList[i][j] == cardIndex)
                {
                    return true;
                }
            }
        }
        return false;
    }
    #endregion
    #region Request
    /// <summary>
    /// Per-list completion callbacks. A key is added only if it is absent, so while an earlier
    /// callback for a list is still stored, a callback passed in later is dropped. A null callback
    /// is stored too, and the handlers skip a null one without removing it.
    /// </summary>
    Dictionary<RequestDataId, NetworkManager.NetReceiveMessage> _recvDelegateDic = new Dictionary<RequestDataId, NetworkManager.NetReceiveMessage>();
    /// <summary>
    /// Number of info requests still outstanding for each list. It goes up for each chunk sent and
    /// down for each reply, and the callback fires when it returns to 0.
    /// </summary>
    Dictionary<RequestDataId, int> _checkRequestNumber = new Dictionary<RequestDataId, int>();
    /// <summary>
    /// Two-step fetch: first the full list of card indices, then their details in chunks of
    /// _requestDataPage.
    /// </summary>
    public void RequestGetCardList(NetworkManager.NetReceiveMessage recvDelegate = null)
    {
        if (!_checkRequestNumber.ContainsKey(RequestDataId.CardList))
        {
            _checkRequestNumber.Add(RequestDataId.CardList, 0);
        }

        PacketGetCardIndexList packet = new PacketGetCardIndexList();
        if (!_recvDelegateDic.ContainsKey(RequestDataId.CardList))
        {
            _recvDelegateDic.Add(RequestDataId.CardList, recvDelegate);
        }
        Singleton<NetworkManager>.Instance.SendPacket(packet, RecvGetCardIndexList);
    }
    void RecvGetCardIndexList(PacketBase packet)
    {
        PacketGetCardIndexList recvData = (PacketGetCardIndexList)packet;

        // A non-zero Result is dropped: no chunk requests go out and no callback runs.
        if (0 == recvData.Recv.Result)
        {
            // Copied into a ulong list so GetSplitIdList can chunk it. Each id is narrowed back to
            // uint for the info request.
            List<ulong> temp = new List<ulong>();
            for (int i = 0; i < recvData.Recv.CardIndexList.Count; i++)
            {
                temp.Add(recvData.Recv.CardIndexList[i]);
            }
            List<List<ulong>> cardIndexSplitList = GetSplitIdList(temp);
            for (int i = 0; i < cardIndexSplitList.Count; i++)
            {
                PacketGetCardInfoList packetGetInfo = new PacketGetCardInfoList();
                packetGetInfo.Send.CardIndexList = new List<uint>();
                for (int j = 0; j < cardIndexSplitList[i].Count; j++)
                {
                    packetGetInfo.Send.CardIndexList.Add((uint)cardIndexSplitList[i][j]);
                }
                Singleton<NetworkManager>.Instance.SendPacket(packetGetInfo, RecvGetCardInfoList);

                // Counting each chunk lets RecvGetCardInfoList tell when the last reply has
                // arrived, whatever order the replies come in.
                _checkRequestNumber[RequestDataId.CardList]++;
            }
        }
    }
    void RecvGetCardInfoList(PacketBase packet)
    {
        PacketGetCardInfoList recvData = (PacketGetCardInfoList)packet;

        if (0 == recvData.Recv.Result)
        {
            object[] cardInfo = null;
            for (int i = 0; i < recvData.Recv.CardInfoList.Count; ++i)
            {
                // Each entry is an object array: [0] card index, [1] level, [2] ultimate count,
                // [3] pet serial, [4] rune serials. Convert accepts whichever numeric type the
                // first four arrive as.
                cardInfo = (object[])recvData.Recv.CardInfoList[i];
                List<ulong> runeinfo = null;
                // The rune field is accepted as an int array or a ulong array. Anything else,
                // including null, gives an empty rune list.
                int[] test1 = cardInfo[4] as int[];
                if (null == test1)
                {
                    ulong[] test2 = cardInfo[4] as ulong[];
                    if (null != test2)
                    {
                        runeinfo = new List<ulong>(test2);
                    }
                    else
                    {
                        runeinfo = new List<ulong>();
                    }
                }
                else
                {
                    runeinfo = new List<ulong>();
                    for (int runeIndex = 0; runeIndex < test1.Length; runeIndex++)
                    {
                        runeinfo.Add((ulong)test1[runeIndex]);
                    }
                }
                AddCardData(Convert.ToInt32(cardInfo[0]), Convert.ToInt32(cardInfo[1]), Convert.ToInt32(cardInfo[2]), Convert.ToUInt64(cardInfo[3]), runeinfo);
            }
            // Only the reply that brings the counter to 0 fires and removes the callback. With 3
            // chunks sent, the third reply to arrive does it.
            _checkRequestNumber[RequestDataId.CardList]--;
            if (0 == _checkRequestNumber[RequestDataId.CardList])
            {
                Debug.Log("End CardList");
                NetworkManager.NetReceiveMessage delegateRecv = null;
                _recvDelegateDic.TryGetValue(RequestDataId.CardList, out delegateRecv);
                if (null != delegateRecv)
                {
                    delegateRecv(packet);
                    _recvDelegateDic.Remove(RequestDataId.CardList);
                }
            }
        }
    }

    /// <summary>
    /// Same two-step chunked fetch as cards, for pets keyed by serial.
    /// </summary>
    public void RequestGetMonsterList(NetworkManager.NetReceiveMessage recvDelegate = null)
    {
        if (!_checkRequestNumber.ContainsKey(RequestDataId.MonsterList))
        {
            _checkRequestNumber.Add(RequestDataId.MonsterList, 0);
        }

        PacketGetMonsterIdList packet = new PacketGetMonsterIdList();
        if (!_recvDelegateDic.ContainsKey(RequestDataId.MonsterList))
        {
            _recvDelegateDic.Add(RequestDataId.MonsterList, recvDelegate);
        }
        Singleton<NetworkManager>.Instance.SendPacket(packet, RecvGetMonsterIdList);
    }
    void RecvGetMonsterIdList(PacketBase packet)
    {
        PacketGetMonsterIdList recvData = (PacketGetMonsterIdList)packet;

        if (0 == recvData.Recv.Result)
        {
            // The serials are ulong already, so no narrowing is needed before chunking.
            List<List<ulong>> monsterIndexSplitList = GetSplitIdList(recvData.Recv.MonsterIdList);
            for (int i = 0; i < monsterIndexSplitList.Count; i++)
            {
                PacketGetMonsterInfoList packetGetInfo = new PacketGetMonsterInfoList();
                packetGetInfo.Send.MonsterIdList = new List<ulong>();
                for (int j = 0; j < monsterIndexSplitList[i].Count; j++)
                {
                    packetGetInfo.Send.MonsterIdList.Add(monsterIndexSplitList[i][j]);
                }
                Singleton<NetworkManager>.Instance.SendPacket(packetGetInfo, RecvGetMonsterInfoList);

                _checkRequestNumber[RequestDataId.MonsterList]++;
            }
        }
    }
    void RecvGetMonsterInfoList(PacketBase packet)
    {
        PacketGetMonsterInfoList recvData = (PacketGetMonsterInfoList)packet;

        if (0 == recvData.Recv.Result)
        {
            for (int i = 0; i < recvData.Recv.MonsterInfoList.Count; ++i)
            {
                // Each row is [serial, table index, size, card index]. The last three are narrowed
                // from the row values.
                ulong serial = recvData.Recv.MonsterInfoList[i][0];
                uint index = (uint)recvData.Recv.MonsterInfoList[i][1];
                int Size = (int)recvData.Recv.MonsterInfoList[i][2];
                uint card = (uint)recvData.Recv.MonsterInfoList[i][3];
                UserManager.Instance.AddPetData(serial,(int)index, Size, (int)card);
            }
            // Decremented once per reply, whatever number of rows it carried.
            _checkRequestNumber[RequestDataId.MonsterList]--;
            if (0 == _checkRequestNumber[RequestDataId.MonsterList])
            {
                Debug.Log("End MonsterList");
                NetworkManager.NetReceiveMessage delegateRecv = null;
                _recvDelegateDic.TryGetValue(RequestDataId.MonsterList, out delegateRecv);
                if (null != delegateRecv)
                {
                    delegateRecv(packet);
                    _recvDelegateDic.Remove(RequestDataId.MonsterList);
                }
            }
        }
    }

    /// <summary>
    /// Same two-step chunked fetch, for runes.
    /// </summary>
    public void RequestGetRuneList(NetworkManager.NetReceiveMessage recvDelegate = null)
    {
        if (!_checkRequestNumber.ContainsKey(RequestDataId.RuneList))
        {
            _checkRequestNumber.Add(RequestDataId.RuneList, 0);
        }

        PacketGetRuneIdList packet = new PacketGetRuneIdList();
        if (!_recvDelegateDic.ContainsKey(RequestDataId.RuneList))
        {
            _recvDelegateDic.Add(RequestDataId.RuneList, recvDelegate);
        }
        Singleton<NetworkManager>.Instance.SendPacket(packet, RecvGetRuneIdList);
    }
    void RecvGetRuneIdList(PacketBase packet)
    {
        PacketGetRuneIdList recvData = (PacketGetRuneIdList)packet;

        if (0 == recvData.Recv.Result)
        {
            List<List<ulong>> runeindexSplitList = GetSplitIdList(recvData.Recv.RuneIdList);
            for (int i = 0; i < runeindexSplitList.Count; i++)
            {
                PacketGetRuneInfoList packetGetInfo = new PacketGetRuneInfoList();
                packetGetInfo.Send.RuneIdList = new List<ulong>();
                for (int j = 0; j < runeindexSplitList[i].Count; j++)
                {
                    packetGetInfo.Send.RuneIdList.Add(runeindexSplitList[i][j]);
                }
                Singleton<NetworkManager>.Instance.SendPacket(packetGetInfo, RecvGetRuneInfoList);
                _checkRequestNumber[RequestDataId.RuneList]++;
            }
            // With no rune ids there are no chunks and no info replies, so the callback is fired
            // here directly.
            if (0 == runeindexSplitList.Count)
            {
                NetworkManager.NetReceiveMessage delegateRecv = null;
                _recvDelegateDic.TryGetValue(RequestDataId.RuneList, out delegateRecv);
                if (null != delegateRecv)
                {
                    delegateRecv(packet);
                    _recvDelegateDic.Remove(RequestDataId.RuneList);
                }
            }
        }
    }
    void RecvGetRuneInfoList(PacketBase packet)
    {
        PacketGetRuneInfoList recvData = (PacketGetRuneInfoList)packet;

        if (0 == recvData.Recv.Result)
        {
            for (int i = 0; i < recvData.Recv.RuneInfoList.Count; ++i)
            {
                // Each row is [serial, table index, power, card index].
                ulong serial = recvData.Recv.RuneInfoList[i][0];
                uint index = (uint)recvData.Recv.RuneInfoList[i][1];
                int power = (int)recvData.Recv.RuneInfoList[i][2];
                uint card = (uint)recvData.Recv.RuneInfoList[i][3];
                UserManager.Instance.AddRuneData(serial, (int)index, power, (int)card);

            }
            _checkRequestNumber[RequestDataId.RuneList]--;
            if (0 == _checkRequestNumber[RequestDataId.RuneList])
            {
                Debug.Log("End RuneList");
                NetworkManager.NetReceiveMessage delegateRecv = null;
                _recvDelegateDic.TryGetValue(RequestDataId.RuneList, out delegateRecv);
                if (null != delegateRecv)
                {
                    delegateRecv(packet);
                    _recvDelegateDic.Remove(RequestDataId.RuneList);
                }
            }
        }
    }


    public void RequestGetUpgradeStoneList(NetworkManager.NetReceiveMessage recvDelegate = null)
    {
        if (!_checkRequestNumber.ContainsKey(RequestDataId.UpgradeStoneList))
        {
            _checkRequestNumber.Add(RequestDataId.UpgradeStoneList, 0);
        }

        PacketGetUpgradeStoneList_Light packet = new PacketGetUpgradeStoneList_Light();
        // Paging starts from index 0. Each later page asks for the entries after the last index
        // received.
        packet.Send.LastUpgradeStoneIndex = 0;
        if (!_recvDelegateDic.ContainsKey(RequestDataId.UpgradeStoneList))
        {
            _recvDelegateDic.Add(RequestDataId.UpgradeStoneList, recvDelegate);
        }
        Singleton<NetworkManager>.Instance.SendPacket(packet, RecvGetUpgradeStoneList);
    }
    void RecvGetUpgradeStoneList(PacketBase packet)
    {
        PacketGetUpgradeStoneList_Light recvData = (PacketGetUpgradeStoneList_Light)packet;
        if (0 == recvData.Recv.Result)
        {
            for (int i = 0; i < recvData.Recv.UpgradeStoneList_Light.Count; i++)
            {
                // Each row is [stone index, count]. SetUpgradeStone overwrites, so the held counts
                // match the server.
                UserManager.Instance.SetUpgradeStone(recvData.Recv.UpgradeStoneList_Light[i][0], recvData.Recv.UpgradeStoneList_Light[i][1]);
            }
            // A full page means more may follow. With CountPerPage 50, a 50-row page asks for the
            // next page after its last index, while a 12-row page ends the fetch and fires the
            // callback.
            if (recvData.Recv.CountPerPage == recvData.Recv.UpgradeStoneList_Light.Count)
            {
                PacketGetUpgradeStoneList_Light packet2 = new PacketGetUpgradeStoneList_Light();
                // Replies arrive back in this same handler, so the chain continues until a short
                // page comes in.
                packet2.Send.LastUpgradeStoneIndex = (uint)recvData.Recv.UpgradeStoneList_Light[recvData.Recv.UpgradeStoneList_Light.Count - 1][0];
                Singleton<NetworkManager>.Instance.SendPacket(packet2, RecvGetUpgradeStoneList);
            }
            else
            {
                Debug.Log("End UpgradeStoneList");
                NetworkManager.NetReceiveMessage delegateRecv = null;
                _recvDelegateDic.TryGetValue(RequestDataId.UpgradeStoneList, out delegateRecv);
                if (null != delegateRecv)
                {
                    delegateRecv(packet);
                    _recvDelegateDic.Remove(RequestDataId.UpgradeStoneList);
                }
            }
        }
    }

    public void RequestGuildInfo(NetworkManager.NetReceiveMessage recvDelegate = null)
    {
        if (!_checkRequestNumber.ContainsKey(RequestDataId.GuildInfo))
        {
            _checkRequestNumber.Add(RequestDataId.GuildInfo, 0);
        }

        PacketGuildInfo packet = new PacketGuildInfo();
        packet.Send.GuildId = 0;    // 0은 유저정보
        if (!_recvDelegateDic.ContainsKey(RequestDataId.GuildInfo))
        {
            _recvDelegateDic.Add(RequestDataId.GuildInfo, recvDelegate);
        }
        Singleton<NetworkManager>.Instance.SendPacket(packet, RecvGuildInfo);
    }
    void RecvGuildInfo(PacketBase packet)
    {
        PacketGuildInfo recvData = (PacketGuildInfo)packet;
        // With no guild the guild fields keep their previous values.
        if (0 == recvData.Recv.Result && null != recvData.Recv.GuildInfo)
        {
            // Copies the reply's guild fields into UserData one by one.
            _userData.GuildId = recvData.Recv.GuildInfo.GuildId;
            _userData.GuildName = recvData.Recv.GuildInfo.Name;
            _userData.GuildAltarLevel = recvData.Recv.GuildInfo.AltarLevel;
            _userData.GuildCanteenLevel = recvData.Recv.GuildInfo.CanteenLevel;
            _userData.GuildClinicLevel = recvData.Recv.GuildInfo.ClinicLevel;
            _userData.GuildGymLevel = recvData.Recv.GuildInfo.GymLevel;
        }
        // The callback fires on any successful reply, whether or not the player is in a guild.
        if (0 == recvData.Recv.Result)
        {
            Debug.Log("End GuildInfo");
            NetworkManager.NetReceiveMessage delegateRecv = null;
            _recvDelegateDic.TryGetValue(RequestDataId.GuildInfo, out delegateRecv);
            if (null != delegateRecv)
            {
                delegateRecv(packet);
                _recvDelegateDic.Remove(RequestDataId.GuildInfo);
            }
        }
    }



    public void RequestBlockList(NetworkManager.NetReceiveMessage recvDelegate = null)
    {
        if (!_checkRequestNumber.ContainsKey(RequestDataId.BlockList))
        {
            _checkRequestNumber.Add(RequestDataId.BlockList, 0);
        }

        // One request with no paging; the whole list comes back in a single reply.
        PacketGetBlockUserList packet = new PacketGetBlockUserList();
        if (!_recvDelegateDic.ContainsKey(RequestDataId.BlockList))
        {
            _recvDelegateDic.Add(RequestDataId.BlockList, recvDelegate);
        }
        Singleton<NetworkManager>.Instance.SendPacket(packet, RecvBlockList);
    }
    void RecvBlockList(PacketBase packet)
    {
        PacketGetBlockUserList recvData = (PacketGetBlockUserList)packet;
        // RequestBlockList registers a delegate, which this handler calls and removes.
        if (0 == recvData.Recv.Result && null != recvData.Recv.BlockUserList)
        {
            // Replaces the list object with the one from the reply rather than copying its entries
            // across.
            _blockUserList = recvData.Recv.BlockUserList;
        }
        if (0 == recvData.Recv.Result)
        {
            NetworkManager.NetReceiveMessage delegateRecv = null;
            _recvDelegateDic.TryGetValue(RequestDataId.BlockList, out delegateRecv);
            if (null != delegateRecv)
            {
                delegateRecv(packet);
                _recvDelegateDic.Remove(RequestDataId.BlockList);
            }
        }
    }

    public void RequestGetUltimateBookList(NetworkManager.NetReceiveMessage recvDelegate = null)
    {
        if (!_checkRequestNumber.ContainsKey(RequestDataId.UltimateBookList))
        {
            _checkRequestNumber.Add(RequestDataId.UltimateBookList, 0);
        }

        PacketGetUltimateBookList_Light packet = new PacketGetUltimateBookList_Light();
        // Paged the same way as upgrade stones, with LastUltimateBookIndex as the cursor.
        packet.Send.LastUltimateBookIndex = 0;
        if (!_recvDelegateDic.ContainsKey(RequestDataId.UltimateBookList))
        {
            _recvDelegateDic.Add(RequestDataId.UltimateBookList, recvDelegate);
        }
        Singleton<NetworkManager>.Instance.SendPacket(packet, RecvGetUltimateBookList);
    }
    void RecvGetUltimateBookList(PacketBase packet)
    {
        PacketGetUltimateBookList_Light recvData = (PacketGetUltimateBookList_Light)packet;
        if (0 == recvData.Recv.Result)
        {
            for (int i = 0; i < recvData.Recv.UltimateBookList_Light.Count; i++)
            {
                UserManager.Instance.SetUltimateBook(recvData.Recv.UltimateBookList_Light[i][0], recvData.Recv.UltimateBookList_Light[i][1]);
            }
            // A full page continues from the last book index; a short page ends the fetch.
            if (recvData.Recv.CountPerPage == recvData.Recv.UltimateBookList_Light.Count)
            {
                PacketGetUltimateBookList_Light packet2 = new PacketGetUltimateBookList_Light();
                packet2.Send.LastUltimateBookIndex = (uint)recvData.Recv.UltimateBookList_Light[recvData.Recv.UltimateBookList_Light.Count - 1][0];
                Singleton<NetworkManager>.Instance.SendPacket(packet2, RecvGetUltimateBookList);
            }
            else
            {
                Debug.Log("End UltimateBookList");
                NetworkManager.NetReceiveMessage delegateRecv = null;
                _recvDelegateDic.TryGetValue(RequestDataId.UltimateBookList, out delegateRecv);
                if (null != delegateRecv)
                {
                    delegateRecv(packet);
                    _recvDelegateDic.Remove(RequestDataId.UltimateBookList);
                }
            }
        }
    }



    public void RequestGetWorldClearedList(NetworkManager.NetReceiveMessage recvDelegate = null)
    {
        if (!_checkRequestNumber.ContainsKey(RequestDataId.WorldClearedList))
        {
            _checkRequestNumber.Add(RequestDataId.WorldClearedList, 0);
        }

        PacketGetWorldClearedLocalIndexList packet = new PacketGetWorldClearedLocalIndexList();
        // In phase one, pages of cleared local indices are fetched from 0. In phase two, once the
        // last page arrives, stage details are requested for every local.
        packet.Send.LastLocalIndex = 0;
        if (!_recvDelegateDic.ContainsKey(RequestDataId.WorldClearedList))
        {
            _recvDelegateDic.Add(RequestDataId.WorldClearedList, recvDelegate);
        }
        Singleton<NetworkManager>.Instance.SendPacket(packet, RecvGetWorldClearedLocalIndexList);
    }
    void RecvGetWorldClearedLocalIndexList(PacketBase packet)
    {
        PacketGetWorldClearedLocalIndexList recvData = (PacketGetWorldClearedLocalIndexList)packet;
        if (0 == recvData.Recv.Result)
        {
            if (null != recvData.Recv.LocalIndexList)
            {
                for (int i = 0; i < recvData.Recv.LocalIndexList.Count; i++)
                {
                    // Each index is handed to AddClearedLocalIndex as it arrives, across all
                    // pages.
                    Singleton<UserManager>.Instance.UserData.AddClearedLocalIndex(recvData.Recv.LocalIndexList[i]);
                }
                if (recvData.Recv.CountPerPage == recvData.Recv.LocalIndexList.Count)
                {
                    PacketGetWorldClearedLocalIndexList packet2 = new PacketGetWorldClearedLocalIndexList();
                    // The last local index of this page becomes the cursor for the next request.
                    packet2.Send.LastLocalIndex = recvData.Recv.LocalIndexList[recvData.Recv.LocalIndexList.Count - 1];
                    Singleton<NetworkManager>.Instance.SendPacket(packet2, RecvGetWorldClearedLocalIndexList);
                }
                else
                {
                    // The counter is set to 0 here and then raised once per local request, so the
                    // phase-two count starts fresh.
                    _checkRequestNumber[RequestDataId.WorldClearedList] = 0;
                    List<int> localList = Singleton<UserManager>.Instance.UserData.ClearedLocalIndexList;
                    // If the cleared list is empty, no requests go out and the completion delegate
                    // is called below.
                    for (int i = 0; i < localList.Count; i++)
                    {
                        PacketGetWorldClearedLocalInfoList packet2 = new PacketGetWorldClearedLocalInfoList();
                        packet2.Send.LocalIndex = localList[i];
                        // The replies go to GetWorldClearedLocalInfoList, which counts them back
                        // down.
                        Singleton<NetworkManager>.Instance.SendPacket(packet2, GetWorldClearedLocalInfoList);
                        _checkRequestNumber[RequestDataId.WorldClearedList]++;
                    }
                    if (0 == localList.Count)
                    {
                        NetworkManager.NetReceiveMessage delegateRecv = null;
                        _recvDelegateDic.TryGetValue(RequestDataId.WorldClearedList, out delegateRecv);
                        if (null != delegateRecv)
                        {
                            delegateRecv(packet);
                            _recvDelegateDic.Remove(RequestDataId.WorldClearedList);
                        }
                    }
                }
            }
            else
            {
                // A null index list ends the fetch at once, without phase two.
                Debug.Log("End WorldClearedList");
                NetworkManager.NetReceiveMessage delegateRecv = null;
                _recvDelegateDic.TryGetValue(RequestDataId.WorldClearedList, out delegateRecv);
                if (null != delegateRecv)
                {
                    delegateRecv(packet);
                    _recvDelegateDic.Remove(RequestDataId.WorldClearedList);
                }
            }
        }
    }
    void GetWorldClearedLocalInfoList(PacketBase packet)
    {
        PacketGetWorldClearedLocalInfoList recvData = (PacketGetWorldClearedLocalInfoList)packet;
        if (0 == recvData.Recv.Result)
        {
            for (int i = 0; i < recvData.Recv.LocalInfoList.Count; i++)
            {
                // Each row is [local, area, stage, difficulty flags], and it is written straight
                // into UserData.
                int local = recvData.Recv.LocalInfoList[i][0];
                int area = recvData.Recv.LocalInfoList[i][1];
                int stage = recvData.Recv.LocalInfoList[i][2];
                int difficulty = recvData.Recv.LocalInfoList[i][3];
                UserManager.Instance.UserData.SetClearedStageIndex(local, area, stage, difficulty);
            }
            // When every per-local request has answered, the whole world-cleared fetch is done.
            _checkRequestNumber[RequestDataId.WorldClearedList]--;
            if (0 == _checkRequestNumber[RequestDataId.WorldClearedList])
            {
                Debug.Log("End WorldClearedList");
                NetworkManager.NetReceiveMessage delegateRecv = null;
                _recvDelegateDic.TryGetValue(RequestDataId.WorldClearedList, out delegateRecv);
                if (null != delegateRecv)
                {
                    delegateRecv(packet);
                    _recvDelegateDic.Remove(RequestDataId.WorldClearedList);
                }
            }
        }
    }

    /// <summary>
    /// Splits ids into consecutive chunks of _requestDataPage. With 45 ids the chunks cover
    /// positions 0-19, 20-39 and 40-44. With 40 ids the third pass is empty and is not added, which
    /// gives two chunks. With 0 ids the result is an empty list.
    /// </summary>
    List<List<ulong>> GetSplitIdList(List<ulong> idList)
    {
        List<List<ulong>> retIndexList = new List<List<ulong>>();
        int start = 0;
        int end = _requestDataPage;
        bool last = false;

        // last marks the pass whose end was clamped to idList.Count, and the loop stops after that
        // pass.
        if (idList.Count < end)
        {
            end = idList.Count;
            last = true;
        }
        while (true)
        {
            List<ulong> temp = new List<ulong>();
            for (int i = start; i < end; i++)
            {
                temp.Add(idList[i]);
            }
            // Skips the empty chunk that appears when the count is an exact multiple of the page
            // size.
            if (0 < temp.Count)
            {
                retIndexList.Add(temp);
            }
            if (true == last)
            {
                break;
            }
            start += _requestDataPage;
            end += _requestDataPage;
            if (idList.Count < end)
            {
                end = idList.Count;
                last = true;
            }
        }
        return retIndexList;
    }
    #endregion

    /// <summary>
    /// 가지고 있는 카드중 CardGroup의 타입이 다르면 넣어주는 로직
    /// </summary>
    /// <param name="selectCardGroup"></param>
    /// <returns></returns>
    public List<int> GetPlayCardGroupList(int selectCardGroup)
    {
        // Builds a play party from party selectCardGroup. It keeps the party's held cards and
        // fills empty or stale slots with random held cards. If the party has no healer, one is
        // added first; after that it prefers whichever of the other two groups has fewer cards.
        // Finally it pads the result to at least five entries and replaces each 0 with the first
        // held card not already used.
        Singleton<DebugManager>.Instance.Log("GetPlayCardGroupList 1");
        List<CardData> list = Singleton<UserManager>.Instance.GetCardList();
        // Groups jobs: Slash, Pierce and Impact are 0; Bow, Gun and Magic are 1; Healer is 2. Any
        // other job falls into 0.
        Func<Type_Job, int> GetGroupKey = (job) =>
        {
            int groupKey = 0;
            switch (job)
            {
                case Type_Job.Slash:
                case Type_Job.Pierce:
                case Type_Job.Impact:
                    groupKey = 0;
                    break;
                case Type_Job.Bow:
                case Type_Job.Gun:
                case Type_Job.Magic:
                    groupKey = 1;
                    break;
                case Type_Job.Healer:
                    groupKey = 2;
                    break;
                default:
                    break;
            }
            return groupKey;
        };

        // Picks random card indices from the group until it finds one not in currentGroup. It
        // returns 0 only for an empty group. If every card in the group is already used, it
        // returns the last one tried, which is already in currentGroup.
        Func<List<CardData>, Dictionary<int, bool>, int> GetRandomIndex = (cardGroup, currentGroup) =>
        {
            List<int> indexList = new List<int>();
            for (int i = 0; i < cardGroup.Count; i++)
            {
                indexList.Add(cardGroup[i].Index);
            }
            int index = 0;
            while (0 < indexList.Count)
            {
                int temp = UnityEngine.Random.Range(0, indexList.Count);
                index = indexList[temp];
                if (currentGroup.ContainsKey(index))
                {
                    indexList.Remove(index);
                }
                else
                {
                    break;
                }
            }
            return index;
        };

        CardData data;
        // The keys are the party's held card indices. Slots whose card is 0 or not held are not
        // counted.
        Dictionary<int, bool> currentGroup = new Dictionary<int, bool>(); // 그룹에 이미 해당 인덱스가 추가되어 있는지 확인해주는 최적화

        for (int i = 0; i < _userData.PartyList[selectCardGroup].Count; i++)
        {
            data = Singleton<UserManager>.Instance.GetCardData(_userData.PartyList[selectCardGroup][i]);
            if (null != data)
            {
                currentGroup.Add(data.Index, true);
            }
        }

        // Number of slots to fill. Slots [12, 0, 7, 0, 0] with cards 12 and 7 held give 5 - 2 = 3.
        int addCount = _userData.PartyList[selectCardGroup].Count - currentGroup.Count;
        if (0 < addCount)
        {
            Dictionary<int, List<CardData>> groupList = new Dictionary<int, List<CardData>>();
            groupList.Add(0, new List<CardData>());
            groupList.Add(1, new List<CardData>());
            groupList.Add(2, new List<CardData>());
            for (int i = 0; i < list.Count; ++i)
            {
                data = list[i];
                // Every held card is sorted into one of the three job groups by its AttackType.
                groupList[GetGroupKey(data.AttackType)].Add(data);
            }

            // Counts how many held party cards fall in each group. It is not updated as cards are
            // added below, so every pass of the fill loop makes the same first choice.
            Dictionary<int, int> checkCountDic = new Dictionary<int, int>();
            checkCountDic.Add(0, 0);
            checkCountDic.Add(1, 0);
            checkCountDic.Add(2, 0);
            for (int i = 0; i < _userData.PartyList[selectCardGroup].Count; i++)
            {
                data = Singleton<UserManager>.Instance.GetCardData(_userData.PartyList[selectCardGroup][i]);
                if (null != data)
                {
                    checkCountDic[GetGroupKey(data.AttackType)]++;
                }
            }
            // 힐러 하나도없을경우 넣어주기
            if (true == groupList.ContainsKey(2) && 0 == checkCountDic[2])
            {
                // The healer is added first. If the player holds no healer, GetRandomIndex returns
                // 0 and the key 0 goes in, to be replaced during padding.
                addCount--;
                currentGroup.Add(GetRandomIndex(groupList[2], currentGroup), true);
            }
            // 갯수 채워주기
            while (0 < addCount)
            {
                // Group 1 is the default. Group 0 is chosen only when it has strictly fewer party
                // cards, so a tie goes to group 1.
                int getindex = 1;
                if (checkCountDic[0] < checkCountDic[1])
                {
                    getindex = 0;
                }

                int index = GetRandomIndex(groupList[getindex], currentGroup);
                // 0 means the chosen group is empty: try the other of groups 0 and 1, then the
                // healers.
                if (0 == index)
                {
                    if (1 == getindex)
                    {
                        getindex = 0;
                    }
                    else
                    {
                        getindex = 1;
                    }
                    index = GetRandomIndex(groupList[getindex], currentGroup);
                    if (0 == index)
                    {
                        index = GetRandomIndex(groupList[2], currentGroup);
                    }
                }
                // A pick that is already in the party is skipped but still uses up one of
                // addCount, so the result can come out short; the padding below makes up the
                // length.
                if (!currentGroup.ContainsKey(index))
                {
                    currentGroup.Add(index, true);
                }
                addCount--;
            }
        }
        // The order follows the dictionary's key enumeration.
        List<int> groupIndexList = new List<int>(currentGroup.Keys);

        // Pads with 0 until there are five entries, so 3 entries become 5. A longer list is left
        // as it is.
        for (int i = 0; i < 5; i++)
        {
            if (i == groupIndexList.Count)
            {
                groupIndexList.Add(0);
            }
        }

        bool find = false;
        // Each 0 entry takes the first card in the held list that is not yet in the result. If
        // every held card is already used, the entry stays 0.
        for (int i = 0; i < groupIndexList.Count; i++)
        {
            if (0 == groupIndexList[i])
            {
                Debug.LogWarning("GetPlayCardGroupList:" + i);
                for (int j = 0; j < list.Count; j++)
                {
                    find = true;
                    for (int k = 0; k < groupIndexList.Count; k++)
                    {
                        if (list[j].Index == groupIndexList[k])
                        {
                            find = false;
                            break;
                        }
                    }
                    if (true == find)
                    {
                        groupIndexList[i] = list[j].Index;
                        break;
                    }
                }
            }
        }
        Singleton<DebugManager>.Instance.Log("GetPlayCardGroupList 2");
        return groupIndexList;
    }

    public void ClearStage(int index)
    {
        // A stage index with no table row does nothing.
        StageData data = LocalDataManager.Instance.TryGetData<StageData>(LocalDataManager.Type.Stage, index);

        if (null != data)
        {
            // Difficulties are bit flags: Easy is 2, Normal is 4, anything else is 8. They are
            // OR'd with the flags already stored, so clearing Normal after Easy stores 2 | 4 = 6.
            int difficult = 0;
            switch (data.DifficultyIndex)
            {
                case Type_StageDifficultyLevelIndex.Easy:
                    difficult = 2;
                    break;
                case Type_StageDifficultyLevelIndex.Normal:
                    difficult = 4;
                    break;
                default:
                    difficult = 8;
                    break;
            }
            int difficultyFlag = _userData.GetCleardStageDifficulty(data.Local, data.Area, data.Stage);
            // A stored value of 0 means no difficulty of this stage has been cleared yet, so the
            // first-clear log entry is added.
            if (0 == difficultyFlag)
            {
                LogManager.Instance.AddLocalMsg(LogText.My_Stage_FirstClear, new object[] { data.StageName, data.DifficultyIndex.ToString() });
            }
            _userData.SetClearedStageIndex(data.Local, data.Area, data.Stage, (difficult | difficultyFlag));
        }
    }

    #endregion

    #region Consts 서버 정의 상수

    /// <summary>
    /// 서버에서 보내준 상수값을 세팅
    /// </summary>
    /// <param name="consts"></param>
    public void SetConsts(List<int> consts)
    {
        // The position in consts picks the ConstType. Entries past the last known position are
        // ignored, and missing ones keep their old values.
        for (int i = 0; i < consts.Count; ++i)
        {
            switch (i)
            {
                case (int)ConstType.BPChargePerSecond:
                    if (Consts.ContainsKey(ConstType.BPChargePerSecond))
                    {
                        Consts[ConstType.BPChargePerSecond] = consts[i];
                    }
                    else
                    {
                        Consts.Add(ConstType.BPChargePerSecond, consts[i]);
                    }

                    // After the charge rate is stored, UserData.ChargeBp is reassigned from
                    // UserData.ChargeBpRemainSeconds.
                    UserData.ChargeBp = UserData.ChargeBpRemainSeconds;
                    break;
                case (int)ConstType.BPChargeGemValue:
                    if (Consts.ContainsKey(ConstType.BPChargeGemValue))
                    {
                        Consts[ConstType.BPChargeGemValue] = consts[i];
                    }
                    else
                    {
                        Consts.Add(ConstType.BPChargeGemValue, consts[i]);
                    }
                    break;

                case (int)ConstType.StageContinueGemValue:
                    if (Consts.ContainsKey(ConstType.StageContinueGemValue))
                    {
                        Consts[ConstType.StageContinueGemValue] = consts[i];
                    }
                    else
                    {
                        Consts.Add(ConstType.StageContinueGemValue, consts[i]);
                    }
                    break;
            }
        }
    }

    public int GetConsts(ConstType type)
    {
        // Missing types read as 0.
        int retCount = 0;
        Consts.TryGetValue(type, out retCount);
        return retCount;
    }

    #endregion
    #region Login & SignUp

    /// <summary>
    /// Each is held from RequestLogin or RequestSignUp until a result is reported, then set back to
    /// null, so each is called at most once.
    /// </summary>
    LoginSucceedDelegate _loginSucceedDelegate = null;
    SignUpSucceedDelegate _signUpSucceedDelegate = null;

    public void RequestLogin(LoginSucceedDelegate loginSucceedDelegate)
    {
        Singleton<LoadingAnimationManager>.Instance.Show();
        _loginSucceedDelegate = loginSucceedDelegate;
        Singleton<DebugManager>.Instance.Log("RequsetLogin");

        // The guest flag is one-shot. It is cleared before the call, so the next RequestLogin uses
        // the normal login unless the flag is set again.
        if(true == JALVEDORInfo.IsNextGeuestLogin)
        {
            JALVEDORInfo.IsNextGeuestLogin = false;
            AndroidCallGuestLogin androidCall = new AndroidCallGuestLogin();
            androidCall.ResponseDelegate = AndroidResponseGeustLogin;
            // Both platform responses fill JALVEDORInfo and then send the same HTTP login to
            // RecvWWWLogin.
            Singleton<AndroidManager>.Instance.Call(androidCall);
        }
        else
        {
            AndroidCallLogin androidCall = new AndroidCallLogin();
            androidCall.ResponseDelegate = AndroidResponseLogin;
            Singleton<AndroidManager>.Instance.Call(androidCall);
        }
    }
    void RecvWWWLogin(WWWBase wwwData)
    {
        // Hides the loading animation shown by RequestLogin, whatever the outcome.
        Singleton<LoadingAnimationManager>.Instance.Hide();

        if (true == wwwData.Error)
        {
            Debug.Log("RecvWWWLogin Error");
            // On a transport error the player can retry the HTTP login with the same UUID, which
            // comes back to this handler, or quit.
            Singleton<PopupManager>.Instance.ShowMessage(PopupNumber.Server_Disconnected, (value) =>
            {
                if (true == value)
                {
                    // 다시 서버 접속
                    WWWLogin wwwSend = new WWWLogin();
                    wwwSend.Send.UUID = UserManager.Instance.UUID;
                    Singleton<NetworkManager>.Instance.WWW_Data(wwwSend, RecvWWWLogin);
                }
                else
                {
                    Application.Quit();
                }
            });
        }
        else
        {
            if (0 == wwwData.RecvBase.Result)
            {
                WWWLogin recvData = wwwData as WWWLogin;
                UserId = recvData.Recv.UserId;
                AuthToken = recvData.Recv.AuthToken;
                // On success, the game server address in the reply is used to open the socket
                // connection.
                RequestGameServerConnect(recvData.Recv.UserId, recvData.Recv.AuthToken, recvData.Recv.GS_IP, recvData.Recv.GS_Port, recvData.Recv.GS_Name);
            }
            else
            {
                switch ((ResultID)wwwData.RecvBase.Result)
                {
                    case ResultID.Error_NoUser:
                        // For an unknown user the login callback gets false and is cleared, and no
                        // popup is shown.
                        if (null != _loginSucceedDelegate)
                        {
                            _loginSucceedDelegate(false);
                            _loginSucceedDelegate = null;
                        }
                        break;
                    // A banned user, like any other error code, gets a popup whose close quits the
                    // application.
                    case ResultID.Error_BanedUser:
                        Singleton<PopupManager>.Instance.ShowMessage(PopupNumber.Connection_Restricted, (value) =>
                        {
                            Application.Quit();
                        });
                        break;
                    default:
                        // The message carries the result's enum name and its raw number.
                        string errorStr = "Login:" + ((ResultID)wwwData.RecvBase.Result).ToString() + "(" + wwwData.RecvBase.Result + ")";
                        Singleton<PopupManager>.Instance.ShowMessage(PopupNumber.CommonError, (value) =>
                        {
                            Application.Quit();
                        }, errorStr);
                        break;
                }
            }
        }
    }

    public void RequestSignUp(string checkName, SignUpSucceedDelegate signUpSucceedDelegate)
    {
        Debug.Log("RequestSignUp:" + checkName + " uuid:" + UUID);
        Singleton<LoadingAnimationManager>.Instance.Show();
        // The callback gets false from RecvWWWSignUp on failure, and true from RecvLogin after the
        // game-server login succeeds.
        _signUpSucceedDelegate = signUpSucceedDelegate;

        WWWSignUp wwwPacket = new WWWSignUp();
        wwwPacket.Send.UUID = UserManager.Instance.UUID;
        wwwPacket.Send.Name = checkName;
        Singleton<NetworkManager>.Instance.WWW_Data(wwwPacket, RecvWWWSignUp);
    }

    void RecvWWWSignUp(WWWBase wwwData)
    {
        Debug.Log("RecvWWWSignUp:" + wwwData.RecvBase.Result);
        Singleton<LoadingAnimationManager>.Instance.Hide();
        if (0 == wwwData.RecvBase.Result)
        {
            WWWSignUp recvData = wwwData as WWWSignUp;
            // A successful sign-up goes on to the same game-server connection as a login.
            RequestGameServerConnect(recvData.Recv.UserId, recvData.Recv.AuthToken, recvData.Recv.GS_IP, recvData.Recv.GS_Port, recvData.Recv.GS_Name);
        }
        else
        {
            switch ((ResultID)wwwData.RecvBase.Result)
            {
                // A duplicate UUID returns before the callback, so _signUpSucceedDelegate stays
                // set.
                case ResultID.Error_Duplicate_UUID:
                    return; //이미 본 UUID이므로 팝업 출력없이 종료
                // A duplicate name shows no popup but still reports false through the callback.
                case ResultID.Error_Duplicate_Name:
                    break;
                default:
                    string errorStr = "SignUp:" + ((ResultID)wwwData.RecvBase.Result).ToString() + "(" + wwwData.RecvBase.Result + ")";
                    Singleton<PopupManager>.Instance.ShowMessage(PopupNumber.CommonError, null, errorStr);
                    break;
            }

            if (null != _signUpSucceedDelegate)
            {
                _signUpSucceedDelegate(false);
                _signUpSucceedDelegate = null;
            }
        }
    }

    void RequestGameServerConnect(int userId, string authToken, string ip, int port, string serverName)
    {
        // Called from both the login and sign-up replies, and from its own retry popup.
        Singleton<DebugManager>.Instance.SendJALVEDORLog(DebugManager.JALVEDORLogStep.GameServerConnect);

        Singleton<LoadingAnimationManager>.Instance.Show();
        this.UserId = userId;
        this.AuthToken = authToken;
        // Connect reports success at once. Only then are the server details recorded and the login
        // packet sent.
        if (Singleton<NetworkManager>.Instance.Connect(NetworkManager.ServerType.Game, ip, port))
        {
            // CurrentServerInfo is a struct field, so its members can be set in place. If it were
            // turned into a property, these assignments would not compile.
            CurrentServerInfo.IP = ip;
            CurrentServerInfo.Port = port;
            CurrentServerInfo.Name = serverName;
            Singleton<LoadingAnimationManager>.Instance.Hide();
            // 서버접속 성공 시 정보를 받아줌
            PacketLogin loginPacket = new PacketLogin();
            // The game-server login sends the saved UUID with the token from the HTTP reply.
            // RecvLogin handles the answer.
            loginPacket.Send.UUID = UserManager.Instance.UUID;
            loginPacket.Send.AuthToken = AuthToken;
            Singleton<NetworkManager>.Instance.SendPacket(loginPacket, RecvLogin);
        }
        else
        {
            Debug.Log("RequestGameServerConnect False");
            // On failure the player can retry with the same arguments or quit.
            Singleton<PopupManager>.Instance.ShowMessage(PopupNumber.Server_Disconnected, (value) =>
            {
                if (true == value)
                {
                    RequestGameServerConnect(userId, authToken, ip, port, serverName);
                }
                else
                {
                    Application.Quit();
                }
            });
        }
    }


    void AndroidResponseLogin(AndroidCallBase androidCall)
    {
        AndroidCallLogin resultCall = androidCall as AndroidCallLogin;
        // Setting Id also writes it to PlayerPrefs, so UUID below already returns the new id.
        JALVEDORInfo.Id = resultCall.Recv.JalvedorId;
        JALVEDORInfo.AccessKey = resultCall.Recv.AccessKey;
        JALVEDORInfo.IsGoogleBind = resultCall.Recv.Bind;
        JALVEDORInfo.Email = resultCall.Recv.Email;
        // Fields are copied in order. If the login-type assignment throws, the later fields keep
        // their old values and no HTTP login is sent.
        JALVEDORInfo.LoginTypeString = resultCall.Recv.LoginType;
        JALVEDORInfo.Language = resultCall.Recv.Language;
        JALVEDORInfo.DeviceType = resultCall.Recv.DeviceType;
        JALVEDORInfo.OSVersion = resultCall.Recv.OSVersion;
        JALVEDORInfo.ForumURL = resultCall.Recv.ForumURL;
        JALVEDORInfo.GameId = resultCall.Recv.GameId;
        JALVEDORInfo.AndroidId = resultCall.Recv.AndroidId;

        WWWLogin wwwSend = new WWWLogin();
        wwwSend.Send.UUID = UserManager.Instance.UUID;
        Singleton<NetworkManager>.Instance.WWW_Data(wwwSend, RecvWWWLogin);
    }

    /// <summary>
    /// Same steps as AndroidResponseLogin, for the guest login call.
    /// </summary>
    void AndroidResponseGeustLogin(AndroidCallBase androidCall)
    {
        AndroidCallGuestLogin resultCall = androidCall as AndroidCallGuestLogin;
        JALVEDORInfo.Id = resultCall.Recv.JalvedorId;
        JALVEDORInfo.AccessKey = resultCall.Recv.AccessKey;
        JALVEDORInfo.IsGoogleBind = resultCall.Recv.Bind;
        JALVEDORInfo.Email = resultCall.Recv.Email;
        JALVEDORInfo.LoginTypeString = resultCall.Recv.LoginType;
        JALVEDORInfo.Language = resultCall.Recv.Language;
        JALVEDORInfo.DeviceType = resultCall.Recv.DeviceType;
        JALVEDORInfo.OSVersion =resultCall.Recv.OSVersion;
        JALVEDORInfo.ForumURL = resultCall.Recv.ForumURL;
        JALVEDORInfo.GameId = resultCall.Recv.GameId;
        JALVEDORInfo.AndroidId = resultCall.Recv.AndroidId;

        WWWLogin wwwSend = new WWWLogin();
        wwwSend.Send.UUID = UserManager.Instance.UUID;
        Singleton<NetworkManager>.Instance.WWW_Data(wwwSend, RecvWWWLogin);
    }
    void RecvLogin(PacketBase packet)
    {
        PacketLogin resultPacketData = (PacketLogin)packet;
        if (0 == resultPacketData.Recv.Result)
        {
            // UserData is replaced by the object from the reply. This must happen before
            // SetConsts, which writes ChargeBp into the current UserData.
            UserData = resultPacketData.Recv.UserInfo;
            // Only bit 0 of the reply's UserData flags is read, so 3 gives true and 2 gives false.
            UserData.GoogleAppraisal = (1 == (1 & resultPacketData.Recv.UserData));

            Attend_Count = resultPacketData.Recv.Attend;
            // Attend_Count and Attend_Check_Count both start from the same attendance value.
            Attend_Check_Count = resultPacketData.Recv.Attend;
            Attend_Month = resultPacketData.Recv.Month;
            Attend_Year = resultPacketData.Recv.Year;
            
            SetConsts(resultPacketData.Recv.Consts);

            // Both callbacks are checked, because this reply ends both the login and the sign-up
            // path. Whichever is still set is called with true and cleared.
            if (null != _loginSucceedDelegate)
            {
                _loginSucceedDelegate(true);
                _loginSucceedDelegate = null;
            }
            if (null != _signUpSucceedDelegate)
            {
                _signUpSucceedDelegate(true);
                _signUpSucceedDelegate = null;
            }
            // A non-zero Result is ignored: no callback runs and UserData is kept.
            ServerTimeManager.Instance.SetServerTime(resultPacketData.Recv.Now);
        }
    }

    UserDataRecvCompleteDelegate _userDataRecvCompleteDelegate = null;
    /// <summary>
    /// Fires all eight requests without per-list callbacks and arms _packetCheck. The batch counts
    /// as done in Update when the network manager's counters are empty, not when each list's own
    /// counter reaches 0.
    /// </summary>
    public void RequsetDataList(UserDataRecvCompleteDelegate userDataRecvCompleteDelegate)
    {
        _userDataRecvCompleteDelegate = userDataRecvCompleteDelegate;
        Debug.Log("RequestGetCardList");
        UserManager.Instance.RequestGetCardList();
        Debug.Log("RequestGetMonsterList");
        UserManager.Instance.RequestGetMonsterList();
        Debug.Log("RequestGetRuneList");
        UserManager.Instance.RequestGetRuneList();
        Debug.Log("RequestGetWorldClearedList");
        UserManager.Instance.RequestGetWorldClearedList();
        Debug.Log("RequestGetUltimateBookList");
        UserManager.Instance.RequestGetUltimateBookList();
        Debug.Log("RequestGetUpgradeStoneList");
        UserManager.Instance.RequestGetUpgradeStoneList();
        Debug.Log("RequestGuildInfo");
        UserManager.Instance.RequestGuildInfo();
        Debug.Log("RequestBlockList");
        UserManager.Instance.RequestBlockList();

        // Armed after all sends, so Update sees the queued requests when it first checks.
        _packetCheck = true;
    }
    #endregion

    /// <summary>
    /// LoginSucceedDelegate gets false for an unknown user and true after the game-server login.
    /// SignUpSucceedDelegate gets false on a failed sign-up and true after the game-server login.
    /// </summary>
    public delegate void LoginSucceedDelegate(bool tutorialClear);
    public delegate void SignUpSucceedDelegate(bool failed);
    public delegate void UserDataRecvCompleteDelegate();

    #region Gift

    /// <summary>
    /// 마지막으로 받은 우편의 리스트 인덱스
    /// </summary>
    public int ListGiftId
    {
        get { return _lastGiftId; }
        set { _lastGiftId = value; }
    }

    /// <summary>
    /// _giftDic starts null here, so GiftDic must be assigned before any gift method is called.
    /// </summary>
    private int _lastGiftId;
    Dictionary<int, Present> _giftDic;

    /// <summary>
    /// [접근된 데이터] 선물 관리하는 리스트
    /// </summary>
    public Dictionary<int, Present> GiftDic
    {
        // Hands out the dictionary itself, so callers edit the same gifts.
        get { return _giftDic; }
        set { _giftDic = value; }
    }

    /// <summary>
    /// 선물에 해당하는 객체를 리스트에서 삭제
    /// </summary>
    /// <param name="gift"></param>
    public void RemoveGift(Present gift)
    {
        // Removing an id that is not present does nothing.
        _giftDic.Remove((int)gift.GiftId);
    }

    /// <summary>
    /// 선물 인덱스를 이요해 데이터 리스트에서 삭제
    /// </summary>
    /// <param name="giftId"></param>
    public void RemoveGift(int giftId)
    {
        _giftDic.Remove(giftId);
    }

    /// <summary>
    /// 리스트에 선물을 추가
    /// </summary>
    /// <param name="gift"></param>
    public void AddGift(Present gift)
    {
        // Adding a gift whose id is already present throws, because Dictionary.Add rejects
        // duplicate keys.
        _giftDic.Add((int)gift.GiftId, gift);
    }

    /// <summary>
    /// [복사된데이터] 선물 리스트 반환
    /// </summary>
    /// <returns>선물 목록</returns>
    public List<Present> GetGiftList()
    {
        // The list is new, but it holds the same Present objects as the dictionary.
        return new List<Present>(_giftDic.Values);
    }

    /// <summary>
    /// [접근된 데이터] 해당 인덱스의 선물을 반환
    /// </summary>
    /// <param name="id">인덱스</param>
    /// <returns>선물 객체</returns>
    public Present GetGift(int id)
    {
        // The indexer throws KeyNotFoundException for an unknown id.
        return _giftDic[id];
    }

    /// <summary>
    /// 해당식별자의 선물이미지를 교체 <br/>
    /// </summary>
    /// <param name="id">선물 식별자</param>
    /// <param name="type">선물 종류</param>
    public void SetGiftType(int id, Type_ItemType type)
    {
        // Changes the stored Present in place. An unknown id throws.
        _giftDic[id].ItemType = type;
    }

    #endregion
}
