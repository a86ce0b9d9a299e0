/*
 * Keeps the client's chat and log messages. It holds a list of LogData for each LogType, saves
 * those lists to a per-user file as JSON, and passes each new entry to the listeners registered
 * for its type. Server messages arrive through RecvMsg, are converted by ConvertLogData and are
 * stored through AddLog, which caps each list and rewrites the file after every stored entry.
 * Normal chat fetches a channel list over the web, picks a channel with room, connects the socket
 * and sends a join packet; the reply to that packet settles the channel. Guild chat connects and
 * joins in a similar way and then pages in guild log ids, and boolean flags for joined and pending
 * state make repeated calls return early.
 */
using UnityEngine;
using System;
using System.IO;
using JsonFx.Json;
using System.Collections.Generic;

public class LogManager
{
    /// <summary>
    /// Single shared instance; all the state below lives on it.
    /// </summary>
    public static readonly LogManager Instance = new LogManager();
    /// <summary>
    /// Maximum entries kept per LogType list. AddLog drops the oldest entry once a list goes past
    /// this, so a list holds at most 25.
    /// </summary>
    public static readonly int LimitMessageCount = 25;

    /// <summary>
    /// Seats per chat channel, taken from the channel-list reply. A channel whose UserCount is at
    /// or above this value is treated as full.
    /// </summary>
    public int ChatRoomUserLimit { get; set; }
    public ChatChannelInfo CurrentChannelInfo { get { return _currentChannelInfo; } }
    /// <summary>
    /// The live dictionary, rebuilt on each successful channel-list reply.
    /// </summary>
    public Dictionary<int, ChatChannelInfo> ChatChannelList { get { return _chatChannelDic; } }
    public int UserChatId
    {
        // Last joined channel id, kept in PlayerPrefs under a key that includes the user id, so
        // each account on the device has its own value. The default 0 means none, and every failed
        // join resets it to 0.
        get { return PlayerPrefs.GetInt("ChatChannelId" + Singleton<UserManager>.Instance.UserId, 0); }
        private set { PlayerPrefs.SetInt("ChatChannelId" + Singleton<UserManager>.Instance.UserId, value); }
    }
    /// <summary>
    /// One log file per user id under the persistent data folder. SaveLog, LoadLog and
    /// RemoveLogFile all read this path, so they follow the user id that is current at call time.
    /// </summary>
    private string _filePath { get { return Application.persistentDataPath + "/logF" + Singleton<UserManager>.Instance.UserId; } }

    /// <summary>
    /// Categories for stored logs. The values key both the stored entries and the listeners, and
    /// LoadLog looks them up in the saved file by their enum names.
    /// </summary>
    public enum LogType
    {
        None                = 0,
        Chat                = 1,
        GLog                = 2,
        GChat               = 3,
        Support_Request     = 4,    // 서포트
        GSupport_Request    = 5,    // 길드 서포트
        Type_MsgID_Support_Response = 6,
        GBattle             = 7,    // 길드 배틀 Log
        Log                 = 8,    // Local 출력용 로그
        Notice              = 9,
    }

    /// <summary>
    /// Listener signature for entries of one LogType; AddDelegate registers these.
    /// </summary>
    public delegate void MsgDelegate(LogData data);
    public delegate void MsgSupportDelegate(PacketRecvMsg.RecvData.Data_Support_Response data);
    /// <summary>
    /// Single listener for support-response payloads. This setter and the other Set... methods
    /// replace the previous listener rather than adding to it.
    /// </summary>
    private MsgSupportDelegate _msgSupportDelegate = null;

    public delegate void JoinedGuildChatDelegate();
    private JoinedGuildChatDelegate _joinedGuildChatDelegate = null;

    public delegate void JoinedGuildDelegate();
    private JoinedGuildDelegate _joinedGuildDelegate = null;

    public delegate void JoinedChatRoomDelegate(bool succeed);
    /// <summary>
    /// Callback for the join in progress. Each outcome path invokes it with the result and then
    /// clears it.
    /// </summary>
    private JoinedChatRoomDelegate _joinedChatRoomDelegate = null;

    public delegate void ChatListDelegate();
    /// <summary>
    /// Receives the last guild battle log id once paging of battle log ids has finished.
    /// </summary>
    public delegate void GuildBattleLastLogIdDelegate(ulong lastId);

    /// <summary>
    /// Stored entries per type. GetLogData returns these lists themselves, so a caller that holds
    /// one sees later additions and trims.
    /// </summary>
    private Dictionary<LogType, List<LogData>> _logDataDic = new Dictionary<LogType, List<LogData>>();
    /// <summary>
    /// Listeners per type; a type with no entry here simply has no listeners.
    /// </summary>
    private Dictionary<LogType, List<MsgDelegate>> _logDelegateDic = new Dictionary<LogType, List<MsgDelegate>>();
    private Dictionary<int, ChatChannelInfo> _chatChannelDic = new Dictionary<int, ChatChannelInfo>();
    /// <summary>
    /// Channel ids that the vacant-channel search skips; only the keys are read.
    /// </summary>
    private Dictionary<int, bool> _chatChannelFindIdFilter = new Dictionary<int, bool>();

    /// <summary>
    /// Set after the server accepts a normal chat join; SendChatMsg sends only while this is true.
    /// </summary>
    private bool _isLogChatJoined = false;
    private bool _isGuildChatJoined = false;

    /// <summary>
    /// True while a channel-list fetch or a join reply is pending; JoinChatRoom returns at once
    /// while it is set.
    /// </summary>
    private bool _isLogChatConnecting = false;
    /// <summary>
    /// True while the guild chat server lookup or the guild join is pending; JoinGuildChat returns
    /// at once while it is set.
    /// </summary>
    private bool _isGuildChatConnecting = false;

    /// <summary>
    /// Makes Init load the file only on its first call.
    /// </summary>
    private bool _init = false;
    public void Init()
    {
        if (!_init)
        {
            _init = true;
            LoadLog();
        }
    }

    public void SaveLog()
    {
        // Refreshes the support countdowns first, so the saved left-seconds and timestamps match
        // the moment of saving.
        UpdateSupportTime();

        // Serializes every type on every save, not just the type that changed.
        string supportString = JsonWriter.Serialize(_logDataDic);
        // Write errors are swallowed, and the in-memory logs stay as they are.
        try
        {
            File.WriteAllText(_filePath, supportString);
        }
        catch (Exception)
        {
        }
    }

    public void RemoveLogFile()
    {
        try
        {
            // Errors, such as the file being absent, are ignored.
            File.Delete(_filePath);
        }
        catch (Exception)
        {
        }
    }

    private void LoadLog()
    {
        // Stays null if the file is missing or unreadable, and in that case the current logs are
        // left untouched.
        string text = null;

        try
        {
            text = File.ReadAllText(_filePath);
        }
        catch (Exception)
        {
        }

        if (text != null)
        {
            // The logs are cleared before parsing, so an unparsable file leaves them empty instead
            // of keeping earlier entries.
            _logDataDic.Clear();
            Dictionary<string, object> reader = null;
            try
            {
                JsonReader jsonReader = new JsonReader(text);
                reader = jsonReader.Deserialize() as Dictionary<string, object>;
            }
            catch (Exception)
            {
            }

            if (reader == null)
                return;
            object tempObj;
            Dictionary<string, object>[] logArray = null;
            List<LogData> list = null;

            // Walks the types from None through Log by enum name. Notice lies past this range and
            // is never restored.
            for (LogType type = LogType.None; type <= LogType.Log; ++type)
            {
                if (reader.TryGetValue(type.ToString(), out tempObj) == false)
                    continue;

                // If a type's value is not an array of objects, that type is skipped.
                logArray = tempObj as Dictionary<string, object>[];

                if (logArray == null)
                    continue;

                list = new List<LogData>();
                _logDataDic.Add(type, list);

                for (int j = 0; j < logArray.Length; ++j)
                {
                    // Each object is serialized again and read back as LogData, so values in the
                    // saved entry replace the defaults set by the LogData constructor.
                    LogData data = JsonReader.Deserialize<LogData>(JsonWriter.Serialize(logArray[j]));

                    switch (type)
                    {
                        case LogType.Support_Request:
                        case LogType.GSupport_Request:
                        {
                            // Subtracts the time since the saved SupportTimestamp. For example,
                            // 120 seconds left saved at time 1000 and loaded at 1200 gives 120 -
                            // 200, which is clamped to 0.
                            data.UpdateLeftTime();

                            if (0 >= data.SupportLeftSeconds)
                            {
                                // This continue applies to the for loop, so an expired support
                                // request is not added to the list.
                                continue;
                            }
                        }
                        break;
                    }

                    list.Add(data);
                }
            }

            UpdateSupportTime();
        }
    }

    public void UpdateSupportTime()
    {
        // GetLogData is called only for its side effect of refreshing each support entry's
        // countdown; the returned lists are not used.
        GetLogData(LogType.Support_Request);
        GetLogData(LogType.GSupport_Request);
    }

    public void AddDelegate(LogType category, MsgDelegate msgDelegate)
    {
        List<MsgDelegate> list = null;

        // The category's list is created on first registration.
        if (!_logDelegateDic.TryGetValue(category, out list))
        {
            list = new List<MsgDelegate>();
            _logDelegateDic.Add(category, list);
        }

        // A delegate already registered for this category is ignored, so AddLog calls each
        // listener once per entry of the category.
        for (int i = 0; i < list.Count; ++i)
        {
            if (msgDelegate == list[i])
            {
                return;
            }
        }

        list.Add(msgDelegate);
    }

    public void RemoveDelegate(MsgDelegate msgDelegate)
    {
        // Removes the listener from every category; categories that never had it are unaffected.
        foreach (var item in _logDelegateDic)
        {
            item.Value.Remove(msgDelegate);
        }
    }

    public void SetGuildBattleLastLogIdDelegate(GuildBattleLastLogIdDelegate guildBattleLastLogIdDelegate)
    {
        _guildBattleLastLogIdDelegate = guildBattleLastLogIdDelegate;
    }

    public void SetSupportDelegate(MsgSupportDelegate msgSupportDelegate)
    {
        _msgSupportDelegate = msgSupportDelegate;
    }

    public void SetJoinedGuildChatDelegate(JoinedGuildChatDelegate joinedGuildChatDelegate)
    {
        _joinedGuildChatDelegate = joinedGuildChatDelegate;
    }

    public void SetJoinedGuildDelegate(JoinedGuildDelegate joinedGuildDelegate)
    {
        _joinedGuildDelegate = joinedGuildDelegate;
    }

    public void RemoveJoinedGuildDelegate(JoinedGuildDelegate joinedGuildDelegate)
    {
        // Clears the delegate only when the given one is the registered one, so an older caller
        // cannot remove a newer registration.
        if (_joinedGuildDelegate == joinedGuildDelegate)
            _joinedGuildDelegate = null;
    }

    public List<LogData> GetLogData(LogType logType)
    {
        List<LogData> list = null;
        // Returns null for a type that has no stored list yet.
        _logDataDic.TryGetValue(logType, out list);

        switch (logType)
        {
            case LogType.Support_Request:
            case LogType.GSupport_Request:
            {
                if (list != null)
                {
                    // Support entries get their countdown refreshed on every read, so each read
                    // reflects the current time.
                    for (int i = 0; i < list.Count; ++i)
                    {
                        list[i].UpdateLeftTime();
                    }
                }
            }
            break;
        }

        return list;
    }

    // Web Server
    public void RequestChatList(ChatListDelegate chatListDelegate)
    {
        // Only one pending callback is kept; a second request made before the reply replaces the
        // first callback.
        _chatListDelegate = chatListDelegate;

        WWWChatServerList wwwData = new WWWChatServerList();
        Singleton<NetworkManager>.Instance.WWW_Data(wwwData, RecvWWWChatList);
    }

    private void RecvWWWChatList(WWWBase wwwData)
    {
        if (!wwwData.Error)
        {
            WWWChatServerList recvData = wwwData as WWWChatServerList;
            if (recvData != null)
            {
                // The list is cleared only on a successful reply; after an error the previous
                // channels stay.
                _chatChannelDic.Clear();

                ChatRoomUserLimit = recvData.Recv.CHAT_ROOM_USER_LIMIT;
                // In each server row, index 1 is the host, index 2 is the port and index 3 is an
                // array of [channel id, user count] pairs.
                object[][] servers = recvData.Recv.servers as object[][];

                if (servers != null)
                {
                    ChatChannelInfo channelInfo = null;
                    for (int i = 0; i < servers.Length; ++i)
                    {
                        int[][] channelIds = servers[i][3] as int[][];
                        // Every channel shares its server's host and port. For example, a row with
                        // port 9000 and pairs [[1,20],[2,5]] adds channels 1 and 2, both on port
                        // 9000, with 20 and 5 users. Dictionary.Add throws if the same channel id
                        // appears twice.
                        for (int j = 0; j < channelIds.Length; ++j)
                        {
                            channelInfo = new ChatChannelInfo();
                            channelInfo.Id = channelIds[j][0];
                            channelInfo.IP = Convert.ToString(servers[i][1]);
                            channelInfo.Port = Convert.ToInt32(servers[i][2]);
                            channelInfo.UserCount = channelIds[j][1];

                            _chatChannelDic.Add(channelInfo.Id, channelInfo);
                        }
                    }

                }
            }
        }

        // Called after both success and error, so the callback has to inspect ChatChannelList to
        // know which one happened.
        if (_chatListDelegate != null)
            _chatListDelegate();
    }

    /// <summary>
    /// One chat channel from the server list; several channels can share a host and port.
    /// </summary>
    public class ChatChannelInfo
    {
        public int Id;
        public string IP;
        public int Port;
        public int UserCount;
    }

    /// <summary>
    /// The channel a join packet was sent for. It becomes _currentChannelInfo when the server
    /// accepts the join.
    /// </summary>
    private ChatChannelInfo _moveChannelInfo = null;
    private ChatChannelInfo _currentChannelInfo = null;
    private ChatListDelegate _chatListDelegate = null;
    private GuildBattleLastLogIdDelegate _guildBattleLastLogIdDelegate = null;

    /// <summary>
    /// Opens the normal chat socket for a channel. Returns false for a null channel or a failed
    /// connect.
    /// </summary>
    private bool ConnectChatServer(ChatChannelInfo channelInfo)
    {
        if (channelInfo != null)
        {
            if (_currentChannelInfo != null)
            {
                // A channel on the same host and port reuses the open socket, so switching to it
                // needs only a new join packet.
                if (_currentChannelInfo.IP == channelInfo.IP && _currentChannelInfo.Port == channelInfo.Port)
                {
                    return true;
                }

                // A different server means the old socket is closed before the new one is opened.
                Singleton<NetworkManager>.Instance.Disconnect(NetworkManager.ServerType.Chat_Normal);
            }

            if (Singleton<NetworkManager>.Instance.Connect(NetworkManager.ServerType.Chat_Normal, channelInfo.IP, channelInfo.Port))
            {
                return true;
            }
        }

        return false;
    }

    public ChatChannelInfo GetChatChannelInfo(int channelIndex)
    {
        ChatChannelInfo data = null;

        // Leaves data null for an unknown id.
        _chatChannelDic.TryGetValue(channelIndex, out data);

        return data;
    }

    /// <summary>
    /// Whether a result-45 reply may retry on another channel. JoinChatRoom sets it from autoChange
    /// when the requested channel is unknown or full.
    /// </summary>
    private bool _autoChangeChannel = false;
    public void JoinChatRoom(int chatId, bool autoChange = true, JoinedChatRoomDelegate joinedChatRoomDelegate = null)
    {
        // While a fetch or join is pending, the call is ignored, and its callback is neither
        // stored nor called.
        if (_isLogChatConnecting)
            return;

        _joinedChatRoomDelegate = joinedChatRoomDelegate;

        if (Singleton<NetworkManager>.Instance.IsConnected(NetworkManager.ServerType.Chat_Normal))
        {
            if (_isLogChatJoined)
            {
                // Already in the requested channel, so nothing is sent.
                if (_currentChannelInfo != null && _currentChannelInfo.Id == chatId)
                {
                    return;
                }
            }
        }
        else
        {
            // The socket is gone, so the joined state and the current channel are reset before
            // joining again.
            _autoChangeChannel = false;
            _isLogChatJoined = false;
            _currentChannelInfo = null;
        }

        // Without a channel list the list is fetched first and the join retries with the requested
        // chatId and the same callback.
        if (_chatChannelDic.Count == 0)
        {
            _isLogChatConnecting = true;

            RequestChatList(delegate()
            {
                // Cleared before the retry so that the recursive call passes the pending guard.
                _isLogChatConnecting = false;

                if (0 < _chatChannelDic.Count)
                {
                    JoinChatRoom(chatId, autoChange, joinedChatRoomDelegate);
                }
                else if (joinedChatRoomDelegate != null)
                {
                    // An empty list after the fetch means the caller is told false.
                    _joinedChatRoomDelegate = null;
                    joinedChatRoomDelegate(false);
                }
            });
        }
        else
        {
            ChatChannelInfo channelInfo = null;
            _chatChannelDic.TryGetValue(chatId, out channelInfo);

            // An id that is not in the list falls back to the first channel with room. A later
            // result-45 reply may then retry only if autoChange was true.
            if (channelInfo == null)
            {
                channelInfo = GetFindVacantChannel();
                _autoChangeChannel = autoChange;

            }
            else if (ChatRoomUserLimit <= channelInfo.UserCount)
            {
                // When the requested channel is full, autoChange searches for another channel
                // while excluding this one; without autoChange the join fails at once.
                _autoChangeChannel = autoChange;

                if (autoChange)
                {
                    channelInfo = GetFindVacantChannel(channelInfo.Id);
                }
                else
                {
                    if (_joinedChatRoomDelegate != null)
                    {
                        _joinedChatRoomDelegate(false);
                        _joinedChatRoomDelegate = null;
                    }

                    UserChatId = 0;
                    _isLogChatConnecting = false;

                    return;
                }
            }

            // A null result from the search makes ConnectChatServer return false, so having no
            // vacant channel ends in the failure branch below.
            if (ConnectChatServer(channelInfo))
            {
                // Set only after the connect succeeds; NetRecvChatRoomJoin clears it when the
                // reply arrives.
                _isLogChatConnecting = true;

                PacketChatRoomJoin sendPacket = new PacketChatRoomJoin();
                sendPacket.Send.ChatId = channelInfo.Id;
                sendPacket.Send.UserName = Singleton<UserManager>.Instance.UserData.Name;
                sendPacket.Send.LeaderCard = Singleton<UserManager>.Instance.UserData.LeaderCard;

                Singleton<NetworkManager>.Instance.SendPacket(sendPacket, NetRecvChatRoomJoin, true);

                // Kept until the reply so that NetRecvChatRoomJoin knows which channel was joined.
                _moveChannelInfo = channelInfo;
            }
            else
            {
                if (_joinedChatRoomDelegate != null)
                {
                    _joinedChatRoomDelegate(false);
                    _joinedChatRoomDelegate = null;
                }

                // Every failure resets the stored channel id to 0, so the next
                // JoinChatRoom(UserChatId) falls back to a vacant channel.
                UserChatId = 0;
                _currentChannelInfo = null;
                _isLogChatConnecting = false;
                _autoChangeChannel = false;
            }
        }
    }

    /// <summary>
    /// Returns the first channel, in dictionary enumeration order, that is below the limit and not
    /// excluded, or null if none qualifies. A filter of 0 clears the exclusions; a nonzero filter
    /// adds that id, so exclusions build up across retries. For example, with a limit of 50 and
    /// channels 1 (50 users), 2 (50) and 3 (10), filter 2 skips 1 as full and 2 as excluded, and
    /// returns 3.
    /// </summary>
    private ChatChannelInfo GetFindVacantChannel(int filter = 0)
    {
        if (filter == 0)
        {
            _chatChannelFindIdFilter.Clear();
        }
        else
        {
            if (!_chatChannelFindIdFilter.ContainsKey(filter))
            {
                _chatChannelFindIdFilter.Add(filter, true);
            }
        }

        ChatChannelInfo channelInfo = null;

        Dictionary<int, ChatChannelInfo>.ValueCollection.Enumerator enumerator = _chatChannelDic.Values.GetEnumerator();
        while (enumerator.MoveNext())
        {
            if (ChatRoomUserLimit > enumerator.Current.UserCount)
            {
                if (!_chatChannelFindIdFilter.ContainsKey(enumerator.Current.Id))
                {
                    channelInfo = enumerator.Current;
                    break;
                }
            }
        }

        return channelInfo;
    }

    private void NetRecvChatRoomJoin(PacketBase packet)
    {
        // Cleared first so that the retry in the result-45 branch can pass JoinChatRoom's guard.
        _isLogChatConnecting = false;

        PacketChatRoomJoin recvData = packet as PacketChatRoomJoin;

        if (0u == recvData.Recv.Result)
        {
            _isLogChatJoined = true;
            // Read before UserChatId is overwritten, so a change of channel can be detected.
            int oldId = UserChatId;

            _currentChannelInfo = _moveChannelInfo;

            UserChatId = _moveChannelInfo.Id;

            if (_joinedChatRoomDelegate != null)
            {
                _joinedChatRoomDelegate(true);
                _joinedChatRoomDelegate = null;
            }

            _moveChannelInfo = null;

            // A change counts only when a previous channel was stored, so a first join from 0
            // shows no toast.
            if (0 != oldId && oldId != UserChatId)
            {
                // The flag is pushed for other code to read. In the Lobby scene it is popped right
                // away and shown as a toast.
                DataStorageManager.Instance.PushData(DataStorageManager.DataType.ChatServer_ChangeChannel, true);
                _autoChangeChannel = false;

                if (Singleton<SceneManager>.Instance.CurrentSceneName == "Lobby")
                {
                    if (DataStorageManager.Instance.PopData(DataStorageManager.DataType.ChatServer_ChangeChannel) != null)
                    {
                        // The new channel id is used as the key for a card lookup, and the card's
                        // name goes into the toast.
                        CardData cardData = LocalDataManager.Instance.TryGetData<CardData>(LocalDataManager.Type.Card, LogManager.Instance.UserChatId);
                        if (cardData != null)
                        {
                            Singleton<PopupManager>.Instance.ShowToast("Chat room has been changed to [" + cardData.Name + "]");
                        }
                    }
                }
            }
        }
        else if (45u == recvData.Recv.Result)
        {
            bool retry = false;

            // A result-45 reply retries only when _autoChangeChannel is set and another vacant
            // channel exists.
            if (_autoChangeChannel)
            {
                // The rejected channel id joins the exclusions that earlier retries added.
                ChatChannelInfo tempChannelInfo = GetFindVacantChannel(recvData.Send.ChatId);

                if (tempChannelInfo != null)
                {
                    retry = true;
                    // Passes on the same callback, so the first caller receives the final outcome.
                    JoinChatRoom(tempChannelInfo.Id, true, _joinedChatRoomDelegate);
                }
            }

            if (!retry)
            {
                if (_joinedChatRoomDelegate != null)
                {
                    _joinedChatRoomDelegate(false);
                    _joinedChatRoomDelegate = null;
                }

                UserChatId = 0;
                _autoChangeChannel = false;
                _isLogChatConnecting = false;
            }
        }
        else
        {
            // Any other result fails the join and clears the current channel.
            if (_joinedChatRoomDelegate != null)
            {
                _joinedChatRoomDelegate(false);
                _joinedChatRoomDelegate = null;
            }

            UserChatId = 0;
            _autoChangeChannel = false;
            _currentChannelInfo = null;
        }
    }

    public void SendChatMsg(string msg)
    {
        // Messages are dropped silently until a join has been accepted.
        if (_isLogChatJoined)
        {
            PacketSendChatMsg sendPacket = new PacketSendChatMsg();
            sendPacket.Send.ChatId = UserChatId;
            sendPacket.Send.Msg = msg;

            Singleton<NetworkManager>.Instance.SendPacket(sendPacket);
        }
    }

    public void ConnectGuildChatServer()
    {
        // A guild id of 0 means nothing is requested.
        if (0 < Singleton<UserManager>.Instance.UserData.GuildId)
        {
            _isGuildChatConnecting = true;

            WWWGuildChatServer wwwData = new WWWGuildChatServer();

            wwwData.Send.GuildId = Singleton<UserManager>.Instance.UserData.GuildId;

            Singleton<NetworkManager>.Instance.WWW_Data(wwwData, RecvWWWGuildChatServer);
        }
    }

    public void RecvWWWGuildChatServer(WWWBase wwwData)
    {
        // Cleared first so that JoinGuildChat, called below, passes its guard.
        _isGuildChatConnecting = false;

        if (!wwwData.Error)
        {
            WWWGuildChatServer recvData = wwwData as WWWGuildChatServer;
            if (recvData != null)
            { 
                // Connects to the host and port from the reply. On success JoinGuildChat finds the
                // socket connected and sends the join packet.
                if (Singleton<NetworkManager>.Instance.Connect(NetworkManager.ServerType.Chat_Guild, recvData.Recv.GCS_IP, recvData.Recv.GCS_Port))
                { 
                    JoinGuildChat();
                }
            }
        }
    }

    public void JoinGuildChat()
    {
        if (_isGuildChatConnecting)
            return;

        if (Singleton<NetworkManager>.Instance.IsConnected(NetworkManager.ServerType.Chat_Guild))
        {
            if (_isGuildChatJoined)
            {
                return;
            }
        }
        else
        {
            // A lost connection invalidates the previous join.
            _isGuildChatJoined = false;
        }

        if (0 < Singleton<UserManager>.Instance.UserData.GuildId)
        {
            if (!Singleton<NetworkManager>.Instance.IsConnected(NetworkManager.ServerType.Chat_Guild))
            {
                // Without a socket, the server address is looked up and connected first, and
                // RecvWWWGuildChatServer calls JoinGuildChat again.
                ConnectGuildChatServer();
            }
            else
            {
                // Stays set until NetRecvGuildChatJoin receives the reply.
                _isGuildChatConnecting = true;

                PacketGuildChatJoin sendPacket = new PacketGuildChatJoin();
                sendPacket.Send.GuildId = Singleton<UserManager>.Instance.UserData.GuildId;
                sendPacket.Send.UserName = Singleton<UserManager>.Instance.UserData.Name;
                sendPacket.Send.LeaderCard = Singleton<UserManager>.Instance.UserData.LeaderCard;

                Singleton<NetworkManager>.Instance.SendPacket(sendPacket, NetRecvGuildChatJoin);
            }
        }
    }

    private void NetRecvGuildChatJoin(PacketBase packet)
    {
        PacketGuildChatJoin recvData = packet as PacketGuildChatJoin;

        if (0u == recvData.Recv.Result)
        {
            // After the join is accepted, log ids are requested for both the guild log and the
            // battle log.
            GetGuildLog(LogType.GLog);
            GetGuildLog(LogType.GBattle);

            _isGuildChatJoined = true;
        }

        // Cleared whatever the result, so a failed join can be tried again.
        _isGuildChatConnecting = false;
    }

    private void GetGuildLog(LogType gLogType)
    {
        // The server code for the category; types other than GLog and GBattle send nothing.
        int serverGuildLogType = 0;

        switch (gLogType)
        {
            case LogType.GLog:   serverGuildLogType = PacketGetGuildLogIdList.MsgType_GuildLog;   break;
            case LogType.GBattle:   serverGuildLogType = PacketGetGuildLogIdList.MsgType_GuildBattle;   break;
            default:    return;
        }
        ulong lastLogId = 0;

        List<LogData> list = GetLogData(gLogType);
        if (list != null)
        {
            // The highest stored MessageId, or 0 when nothing is stored, is sent as the LastLogId
            // of the first page.
            for (int i = 0; i < list.Count; ++i)
            {
                if (lastLogId < list[i].MessageId)
                {
                    lastLogId = list[i].MessageId;
                }
            }
        }

        PacketGetGuildLogIdList sendPacket = new PacketGetGuildLogIdList();
        sendPacket.Send.GuildId = Singleton<UserManager>.Instance.UserData.GuildId;
        sendPacket.Send.LastLogId = lastLogId;
        sendPacket.Send.MsgType = serverGuildLogType;

        Singleton<NetworkManager>.Instance.SendPacket(sendPacket, NetRecvGetGuildLogIdList_GuildLog);

    }

    private void NetRecvGetGuildLogIdList_GuildLog(PacketBase packet)
    {
        PacketGetGuildLogIdList recvData = packet as PacketGetGuildLogIdList;

        if (0u == recvData.Recv.Result)
        {
            if (recvData.Recv.GuildLogIdList != null)
            {
                for (int i = 0; i < recvData.Recv.GuildLogIdList.Count; ++i)
                {
                    // Each id becomes a placeholder entry with no text. AddLog keeps it because
                    // its MessageId is nonzero, while an id of 0 would be dropped.
                    AddLog(ConvertGuildLogIdData(recvData.Recv.GuildLogIdList[i], recvData.Send.MsgType));
                }

                // A full page means more ids may follow, so the next request starts from this
                // page's last id; a shorter page ends paging. For example, with CountPerPage 20, a
                // page of 20 ids asks again and a page of 7 stops.
                if (recvData.Recv.GuildLogIdList.Count == recvData.Recv.CountPerPage)
                {
                    PacketGetGuildLogIdList sendPacket = new PacketGetGuildLogIdList();
                    sendPacket.Send.GuildId = Singleton<UserManager>.Instance.UserData.GuildId;
                    sendPacket.Send.LastLogId = recvData.Recv.GuildLogIdList[recvData.Recv.GuildLogIdList.Count - 1];
                    sendPacket.Send.MsgType = recvData.Send.MsgType;

                    Singleton<NetworkManager>.Instance.SendPacket(sendPacket, NetRecvGetGuildLogIdList_GuildLog);
                }
                else
                {
                    // Only at the end of battle log paging does the listener get the last id of
                    // the final page, or 0 when that page is empty.
                    if (_guildBattleLastLogIdDelegate != null && PacketGetGuildLogIdList.MsgType_GuildBattle == recvData.Send.MsgType)
                    {
                        ulong lastId = 0;
                        if (0 < recvData.Recv.GuildLogIdList.Count)
                        {
                            lastId = recvData.Recv.GuildLogIdList[recvData.Recv.GuildLogIdList.Count - 1];
                        }

                        _guildBattleLastLogIdDelegate(lastId);
                    }
                }
            }
        }
    }

    public void SendGuildChatMsg(string msg)
    {
        // Dropped until the guild join has been accepted.
        if (_isGuildChatJoined)
        {
            PacketSendGuildChatMsg sendPacket = new PacketSendGuildChatMsg();
            sendPacket.Send.GuildId = Singleton<UserManager>.Instance.UserData.GuildId;
            sendPacket.Send.Msg = msg;

            Singleton<NetworkManager>.Instance.SendPacket(sendPacket);
        }
    }

    public void GuildChatLeave()
    {
        // Disconnects only while the user is in a guild and joined.
        if (0 < Singleton<UserManager>.Instance.UserData.GuildId && _isGuildChatJoined)
        {
            _isGuildChatJoined = false;

            Singleton<NetworkManager>.Instance.Disconnect(NetworkManager.ServerType.Chat_Guild);
        }
    }

    public void RequestGuildLogInfo(ulong logId)
    {
        // Fetches the full content for a placeholder log id.
        PacketGetGuildLogInfo sendPacket = new PacketGetGuildLogInfo();
        sendPacket.Send.LogId = logId;

        Singleton<NetworkManager>.Instance.SendPacket(sendPacket, NetRecvGetGuildLogInfo);
    }

    private void NetRecvGetGuildLogInfo(PacketBase packet)
    {
        PacketGetGuildLogInfo recvData = packet as PacketGetGuildLogInfo;

        if (0u == recvData.Recv.Result)
        {
            LogData newLogData = ConvertLogData(recvData.Recv.GuildLogInfo);

            List<LogData> list = null;

            // Searches GLog first, then GBattle, and updates in place the first entry whose id
            // matches.
            if (_logDataDic.TryGetValue(LogType.GLog, out list))
            {
                for (int i = 0; i < list.Count; ++i)
                {
                    if (list[i].MessageId == recvData.Send.LogId)
                    {
                        list[i].MessageId = recvData.Send.LogId;
                        list[i].Name = newLogData.Name;
                        list[i].Text = newLogData.Text;
                        list[i].Timestamp = newLogData.Timestamp;
                        List<MsgDelegate> msgDelegate = null;

                        // Listeners are chosen by the converted message's type, which stays None
                        // for server ids that ConvertLogData has no case for.
                        if (_logDelegateDic.TryGetValue(newLogData.MessageType, out msgDelegate))
                        {
                            for (int j = 0; j < msgDelegate.Count; ++j)
                            {
                                msgDelegate[j](list[i]);
                            }
                        }

                        // Stops at the first match; a log id found in neither list changes
                        // nothing.
                        return;
                    }
                }
            }

            if (_logDataDic.TryGetValue(LogType.GBattle, out list))
            {
                for (int i = 0; i < list.Count; ++i)
                {
                    if (list[i].MessageId == recvData.Send.LogId)
                    {
                        list[i].MessageId = recvData.Send.LogId;
                        list[i].Name = newLogData.Name;
                        list[i].Text = newLogData.Text;
                        list[i].Timestamp = newLogData.Timestamp;
                        List<MsgDelegate> msgDelegate = null;

                        if (_logDelegateDic.TryGetValue(newLogData.MessageType, out msgDelegate))
                        {
                            for (int j = 0; j < msgDelegate.Count; ++j)
                            {
                                msgDelegate[j](list[i]);
                            }
                        }

                        return;
                    }
                }
            }
        }
    }

    public void AddLocalMsg(string logText)
    {
        // Null or empty text is ignored.
        if (!string.IsNullOrEmpty(logText))
        {
            LogData data = new LogData();
            // Local Log entries are stored, capped, announced and saved in the same way as server
            // entries.
            data.MessageType = LogType.Log;
            data.Text = logText;
            data.Timestamp = Util.Timestamp.NowTimestamp;

            AddLog(data);
        }
    }

    public void AddLocalMsg(LogText logIndex, params object[] args)
    {
        // If there is no template for the index, no message is added.
        LogTextData logTextData = LocalDataManager.Instance.TryGetData<LogTextData>(LocalDataManager.Type.LogText, (int)logIndex);

        if (logTextData != null)
        {
            AddLocalMsg(Util.String.Format(logTextData.Text, args));
        }
    }

    public void RecvMsg(PacketBase packet)
    {
        PacketRecvMsg recvData = packet as PacketRecvMsg;

        if (0u == recvData.Recv.Result)
        {
            // Every message goes through AddLog first. Support_Response, Guild_Joined, Notice and
            // UpdateUserInfo have no case in ConvertLogData, so they keep type None and are not
            // stored; their handling is in the cases below.
            AddLog(ConvertLogData(recvData.Recv));

            switch ((Type_MsgId)recvData.Recv.MsgId)
            {
                case Type_MsgId.Support_Response:
                {
                    if (_msgSupportDelegate != null)
                    {
                        _msgSupportDelegate(recvData.Recv.GetData<PacketRecvMsg.RecvData.Data_Support_Response>());
                    }
                }
                break;

                case Type_MsgId.GLog_MemberLeave:
                {
                    PacketRecvMsg.RecvData.Data_GLog_MemberLeave recv = recvData.Recv.GetData<PacketRecvMsg.RecvData.Data_GLog_MemberLeave>();

                    // Compared by name. When the leaving member is the local user, the guild id
                    // and name are cleared and guild chat is left.
                    if (Singleton<UserManager>.Instance.UserData.Name == recv.UserName)
                    {
                        Singleton<UserManager>.Instance.UserData.GuildId = 0u;
                        Singleton<UserManager>.Instance.UserData.GuildName = string.Empty;

                        GuildChatLeave();
                    }
                }
                break;

                case Type_MsgId.Guild_Joined:
                {
                    PacketRecvMsg.RecvData.Data_Guild_Joined recv = recvData.Recv.GetData<PacketRecvMsg.RecvData.Data_Guild_Joined>();

                    PacketGuildInfo packetGuildInfo = new PacketGuildInfo();
                    packetGuildInfo.Send.GuildId = recv.GuildId;

                    // The reply goes to NetRecvGuildInfo, which records the guild and joins guild
                    // chat.
                    Singleton<NetworkManager>.Instance.SendPacket(packetGuildInfo, NetRecvGuildInfo);
                }
                break;

                case Type_MsgId.Notice:
                {
                    PacketRecvMsg.RecvData.Data_Notice recv = recvData.Recv.GetData<PacketRecvMsg.RecvData.Data_Notice>();

                    if (recv != null)
                    {
                        // Notices go straight to the Notice listeners without being stored or
                        // saved.
                        LogData logData = new LogData();
                        logData.Text = recv.Content;

                        List<MsgDelegate> tempDelegate = null;
                        if (_logDelegateDic.TryGetValue(LogType.Notice, out tempDelegate))
                        {
                            for (int i = 0; i < tempDelegate.Count; ++i)
                            {
                                tempDelegate[i](logData);
                            }
                        }
                    }
                }
                break;

                case Type_MsgId.UpdateUserInfo:
                {
                    UserData recv = recvData.Recv.GetData<UserData>();

                    // Each value is the received figure minus the current one. For example,
                    // current gold 500 and received gold 700 gives 200, which is shown with the
                    // gold template. A difference of zero produces no message.
                    int level = recv.Level - Singleton<UserManager>.Instance.UserData.Level;
                    int exp = recv.Exp - Singleton<UserManager>.Instance.UserData.Exp;
                    int diamond = recv.Diamond - Singleton<UserManager>.Instance.UserData.Diamond;
                    long gold = recv.Gold - Singleton<UserManager>.Instance.UserData.Gold;
                    int medal = recv.Medal - Singleton<UserManager>.Instance.UserData.Medal;
                    int gp = recv.Gp - Singleton<UserManager>.Instance.UserData.Gp;
                    int bp = recv.Bp - Singleton<UserManager>.Instance.UserData.Bp;
                    int guildStuff = recv.GuildStuff - Singleton<UserManager>.Instance.UserData.GuildStuff;

                    if (0 != level)
                    {
                        AddLocalMsg(LogText.RecvLevel, level);
                    }

                    if (0 != exp)
                    {
                        AddLocalMsg(LogText.RecvExp, exp);
                    }
                    if (0 != diamond)
                    {
                        AddLocalMsg(LogText.RecvGem, diamond);
                    }
                    if (0 != gold)
                    {
                        AddLocalMsg(LogText.RecvGold, gold);
                    }
                    if (0 != medal)
                    {
                        AddLocalMsg(LogText.RecvMedal, medal);
                    }
                    if (0 != gp)
                    {
                        AddLocalMsg(LogText.RecvGp, gp);
                    }
                    if (0 != bp)
                    {
                        AddLocalMsg(LogText.RecvAp, bp);
                    }
                    if (0 != guildStuff)
                    {
                        AddLocalMsg(LogText.RecvGuildStuff, guildStuff);
                    }
                }
                break;
            }
        }
    }

    private void NetRecvGuildInfo(PacketBase packet)
    {
        PacketGuildInfo recvData = packet as PacketGuildInfo;

        if (0u == recvData.Recv.Result)
        {
            Singleton<UserManager>.Instance.UserData.GuildId = recvData.Recv.GuildInfo.GuildId;
            Singleton<UserManager>.Instance.UserData.GuildName = recvData.Recv.GuildInfo.Name;

            // The listener runs after the guild id and name are stored, so it can read them.
            if (_joinedGuildDelegate != null)
                _joinedGuildDelegate();

            JoinGuildChat();
        }
    }

    private void ClearLog(LogType category)
    {
        // Drops the type's whole list; the next AddLog for that type creates a new one.
        _logDataDic.Remove(category);
    }

    private void AddLog(LogData data)
    {
        if (data != null)
        {
            // An entry with neither text nor a message id carries nothing and is dropped;
            // placeholder guild log ids pass because they have an id.
            if (string.IsNullOrEmpty(data.Text) && data.MessageId == 0)
            {
                return;
            }

            LogType logType = data.MessageType;

            // None marks a message whose server id has no case in ConvertLogData.
            if (logType != LogType.None)
            {
                List<LogData> list = null;

                if (!_logDataDic.TryGetValue(logType, out list))
                {
                    list = new List<LogData>();
                    _logDataDic.Add(logType, list);
                }

                bool addLog = true;

                if (logType == LogType.Support_Request || logType == LogType.GSupport_Request)
                {
                    // A support request's TargetUserId is its sender, so the user's own requests
                    // are neither stored nor announced.
                    if (data.TargetUserId == Singleton<UserManager>.Instance.UserId)
                    {
                        addLog = false;
                    }
                }

                if (addLog)
                {
                    list.Add(data);

                    // The oldest entry, at index 0, is removed. With 25 entries, adding a 26th
                    // removes the first and leaves 25.
                    if (LimitMessageCount < list.Count)
                    {
                        list.RemoveAt(0);
                    }

                    List<MsgDelegate> msgDelegate = null;

                    if (_logDelegateDic.TryGetValue(logType, out msgDelegate))
                    {
                        for (int i = 0; i < msgDelegate.Count; ++i)
                        {
                            msgDelegate[i](data);
                        }
                    }

                    // Saves on every stored entry, so the file keeps up with memory.
                    SaveLog();
                }
            }
        }
    }

    private LogData ConvertGuildLogIdData(ulong messageId, int serverGuildLogType)
    {
        LogData data = new LogData();
        data.MessageId = messageId;

        if (PacketGetGuildLogIdList.MsgType_GuildLog == serverGuildLogType)
        {
            data.MessageType = LogType.GLog;
        }
        else
        {
            data.MessageType = LogType.GBattle;
        }

        // The timestamp is the current time plus the id; for example, now 1000 and id 5 gives
        // 1005.
        data.Timestamp = Util.Timestamp.NowTimestamp + (int)messageId;

        return data;
    }

    private LogData ConvertLogData(PacketRecvMsg.RecvData messageData)
    {
        LogData data = new LogData();
        data.Timestamp = messageData.Created;
        // Stays None unless a case below sets it, and AddLog then ignores the message.
        data.MessageType = LogType.None;
        data.MessageId = messageData.LogId;
        data.ServerMessageType = (Type_MsgId)messageData.MsgId;

        switch ((Type_MsgId)messageData.MsgId)
        {
            case Type_MsgId.Chat:
            {
                data.MessageType = LogType.Chat;
                PacketRecvMsg.RecvData.Data_Chat recv = messageData.GetData<PacketRecvMsg.RecvData.Data_Chat>();
                data.UserId = recv.UserId;
                data.Name = recv.UserName;
                data.IllustrationId = recv.LeaderCard.ToString();
                // Prohibited words are replaced before the text is stored.
                data.SetText(Util.Chat.ChangeProhibitedWords(recv.Msg));
            }
            break;

            case Type_MsgId.GChat:
            {
                data.MessageType = LogType.GChat;
                PacketRecvMsg.RecvData.Data_GChat recv = messageData.GetData<PacketRecvMsg.RecvData.Data_GChat>();
                data.UserId = recv.UserId;
                data.Name = recv.UserName;
                data.IllustrationId = recv.LeaderCard.ToString();
                data.SetText(Util.Chat.ChangeProhibitedWords(recv.Msg));
            }
            break;

            case Type_MsgId.Support_Request:
            {
                data.MessageType = LogType.Support_Request;
                PacketRecvMsg.RecvData.Data_Support_Request recv = messageData.GetData<PacketRecvMsg.RecvData.Data_Support_Request>();
                data.Name = recv.UserName;
                data.IllustrationId = recv.LeaderCard.ToString();

                // The stage name stays empty when there is no stage data for the index.
                StageData stageData = LocalDataManager.Instance.TryGetData<StageData>(LocalDataManager.Type.Stage, (int)recv.StageIndex);
                string stageName = string.Empty;
                if (stageData != null)
                {
                    stageName = stageData.StageName;
                }

                // Both ids are set to the requester, and AddLog compares TargetUserId with the
                // local user id.
                data.TargetUserId = (int)recv.UserId;
                data.StageIndex = (int)recv.StageIndex;
                data.UserId = (int)recv.UserId;
                data.SetText(LogText.Support_Stage_Challenged, recv.UserName, stageName);
            }
            break;

            case Type_MsgId.GSupport_Request:
            {
                data.MessageType = LogType.GSupport_Request;
                PacketRecvMsg.RecvData.Data_GSupport_Request recv = messageData.GetData<PacketRecvMsg.RecvData.Data_GSupport_Request>();
                data.Name = recv.UserName;
                data.IllustrationId = recv.LeaderCard.ToString();

                StageData stageData = LocalDataManager.Instance.TryGetData<StageData>(LocalDataManager.Type.Stage, (int)recv.StageIndex);
                string stageName = string.Empty;
                if (stageData != null)
                {
                    stageName = stageData.StageName;
                }

                data.TargetUserId = (int)recv.UserId;
                data.StageIndex = (int)recv.StageIndex;
                data.UserId = (int)recv.UserId;
                data.SetText(LogText.Guild_Support_Stage_Challenged, recv.UserName, stageName);
            }
            break;

            case Type_MsgId.GLog_FacilityUpgrade:
            {
                data.MessageType = LogType.GLog;
                PacketRecvMsg.RecvData.Data_GLog_FacilityUpgrade recv = messageData.GetData<PacketRecvMsg.RecvData.Data_GLog_FacilityUpgrade>();
                Type_GuildFacility facility = (Type_GuildFacility)recv.Facility;
                // The facility level is derived from the new stuff total. It is also written into
                // the user's facility level below, so converting this message changes user data.
                data.SetText(LogText.Guild_Contributed, recv.UserName, facility.ToString(), recv.DonationStuff, facility.ToString(), GuildUtil.GetGuildFacilitiesStuffPerLevel(recv.NewStuff));

                switch (facility)
                {
                    case Type_GuildFacility.Altar:
                        Singleton<UserManager>.Instance.UserData.GuildAltarLevel = GuildUtil.GetGuildFacilitiesStuffPerLevel(recv.NewStuff);
                        break;
                    case Type_GuildFacility.Clinic:
                        Singleton<UserManager>.Instance.UserData.GuildClinicLevel = GuildUtil.GetGuildFacilitiesStuffPerLevel(recv.NewStuff);
                        break;
                    case Type_GuildFacility.Canteen:
                        Singleton<UserManager>.Instance.UserData.GuildCanteenLevel = GuildUtil.GetGuildFacilitiesStuffPerLevel(recv.NewStuff);
                        break;
                    case Type_GuildFacility.Gym:
                        Singleton<UserManager>.Instance.UserData.GuildGymLevel = GuildUtil.GetGuildFacilitiesStuffPerLevel(recv.NewStuff);
                        break;
                }
            }
            break;

            case Type_MsgId.GLog_MemberJoin:
            {
                data.MessageType = LogType.GLog;
                PacketRecvMsg.RecvData.Data_GLog_MemberJoin recv = messageData.GetData<PacketRecvMsg.RecvData.Data_GLog_MemberJoin>();
                data.Name = recv.UserName;
                data.SetText(LogText.Guild_Joined, Singleton<UserManager>.Instance.UserData.GuildName, recv.UserName);
            }
            break;

            case Type_MsgId.GLog_MemberLeave:
            {
                data.MessageType = LogType.GLog;
                PacketRecvMsg.RecvData.Data_GLog_MemberLeave recv = messageData.GetData<PacketRecvMsg.RecvData.Data_GLog_MemberLeave>();
                data.Name = recv.UserName;

                // A local user who leaves gets different text from other leaving members.
                if (Singleton<UserManager>.Instance.UserData.Name == recv.UserName)
                {
                    data.SetText(LogText.My_Left_the_guild);
                }
                else
                {
                    data.SetText(LogText.Guild_Left_the_guild, recv.UserName);
                }
            }
            break;

            case Type_MsgId.GLog_ManagerChange:
            {
                data.MessageType = LogType.GLog;
                PacketRecvMsg.RecvData.Data_GLog_ManagerChange recv = messageData.GetData<PacketRecvMsg.RecvData.Data_GLog_ManagerChange>();
                data.Name = recv.UserName;
                data.SetText(LogText.Guild_Appointed_Manager, recv.UserName);
            }
            break;

            case Type_MsgId.GLog_MasterChange:
            {
                data.MessageType = LogType.GLog;
                PacketRecvMsg.RecvData.Data_GLog_MasterChange recv = messageData.GetData<PacketRecvMsg.RecvData.Data_GLog_MasterChange>();
                data.Name = recv.UserName;
                data.SetText(LogText.Guild_Appointed_Master, recv.UserName);
            }
            break;

            case Type_MsgId.GLog_LeagueResult:
            {
                data.MessageType = LogType.GLog;
                PacketRecvMsg.RecvData.Data_GLog_LeagueResult recv = messageData.GetData<PacketRecvMsg.RecvData.Data_GLog_LeagueResult>();
                data.SetText(LogText.Guild_Battle_Result, recv.Guild1Name, recv.Guild1Cp, recv.Guild2Name, recv.Guild2Cp, recv.Guild3Name, recv.Guild3Cp, recv.Guild4Name, recv.Guild4Cp);
            }
            break;

            case Type_MsgId.GLog_AttackStart:
            {
                data.MessageType = LogType.GBattle;
                PacketRecvMsg.RecvData.Data_GLog_AttackStart recv = messageData.GetData<PacketRecvMsg.RecvData.Data_GLog_AttackStart>();
                data.Name = recv.UserName;
                // Uses fixed English text instead of a LogText template.
                data.SetText(string.Format("'{0}' attacked the {1} Guild.", recv.UserName, recv.EnemyGuildName));
            }
            break;

            case Type_MsgId.GLog_AttackSuccess:
            {
                data.MessageType = LogType.GBattle;
                PacketRecvMsg.RecvData.Data_GLog_AttackSuccess recv = messageData.GetData<PacketRecvMsg.RecvData.Data_GLog_AttackSuccess>();
                data.Name = recv.UserName;
                data.SetText(LogText.Guild_AttackStart, Singleton<UserManager>.Instance.UserData.GuildName, recv.UserName, recv.EnemyGuildName, recv.EarnedCp);
            }
            break;

            case Type_MsgId.GLog_Defence:
            {
                data.MessageType = LogType.GBattle;
                PacketRecvMsg.RecvData.Data_GLog_Defence recv = messageData.GetData<PacketRecvMsg.RecvData.Data_GLog_Defence>();
                data.SetText(LogText.Guild_Assaulted, recv.EnemyGuildName);
            }
            break;

            case Type_MsgId.GLog_Cheer:
            {
                data.MessageType = LogType.GBattle;
                PacketRecvMsg.RecvData.Data_GLog_Cheer recv = messageData.GetData<PacketRecvMsg.RecvData.Data_GLog_Cheer>();
                data.Name = recv.UserName;
                data.SetText(LogText.Guild_Cheer, Singleton<UserManager>.Instance.UserData.GuildName, recv.UserName, recv.EarnedCp);
            }
            break;

            case Type_MsgId.GLog_Prayer:
            {
                data.MessageType = LogType.GBattle;
                PacketRecvMsg.RecvData.Data_GLog_Prayer recv = messageData.GetData<PacketRecvMsg.RecvData.Data_GLog_Prayer>();
                data.Name = recv.UserName;
                data.SetText(LogText.Guild_Prayer, Singleton<UserManager>.Instance.UserData.GuildName, recv.UserName, recv.EarnedCp);
            }
            break;
        }

        return data;
    }

    public class LogData
    {
        /// <summary>
        /// Support window in seconds given to each new entry.
        /// </summary>
        private const int SupportSeconds = 120;

        public LogData()
        {
            SupportLeftSeconds = SupportSeconds;
            // Creation time; UpdateLeftTime counts from here until the first refresh.
            SupportTimestamp = Util.Timestamp.NowTimestamp;
        }

        public ulong MessageId { get; set; }
        public LogType MessageType { get; set; }
        public Type_MsgId ServerMessageType { get; set; }

        public string IllustrationId { get; set; }
        public string Name { get; set; }
        public string Text { get; set; }
        public int Timestamp { get; set; }
        public void SetText(LogText logNumber, params object[] args)
        {
            LogTextData logTextData = LocalDataManager.Instance.TryGetData<LogTextData>(LocalDataManager.Type.LogText, (int)logNumber);

            if (logTextData != null)
            {
                // A missing template leaves Text unchanged.
                Text = Util.String.Format(logTextData.Text, args);
            }
        }
        public void SetText(string text)
        {
            Text = text;
        }

        // Support
        public int UserId { get; set; }
        /// <summary>
        /// The requester's id for support entries; AddLog compares it with the local user id.
        /// </summary>
        public int TargetUserId { get; set; }
        public int StageIndex { get; set; }

        public int SupportLeftSeconds { get; set; }
        public int SupportTimestamp { get; set; }
        public void UpdateLeftTime()
        {
            // Once the countdown reaches 0 it stops, and the timestamp no longer moves. For
            // example, 120 left with stamp 1000 and now 1050 gives 70 and stamp 1050; a later call
            // at 1200 gives -80, which is clamped to 0.
            if (0 < SupportLeftSeconds)
            {
                SupportLeftSeconds -= Util.Timestamp.NowTimestamp - SupportTimestamp;

                if (0 >= SupportLeftSeconds)
                {
                    SupportLeftSeconds = 0;
                }

                SupportTimestamp = Util.Timestamp.NowTimestamp;
            }
        }

        public void EndSupport()
        {
            // Ends the countdown; the entry stays in memory, but LoadLog drops it the next time
            // the file is loaded.
            SupportLeftSeconds = 0;
        }
    }
}
