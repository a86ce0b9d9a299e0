/*
 * Keeps a cache of log and chat entries for each tab, pulled from LogManager, and feeds it to the
 * message container and the message box. When a tab's messages are requested, a cached tab is
 * replayed at once. An uncached tab is checked first (chat needs a channel, guild tabs need a
 * guild), then filled from LogManager, replayed and subscribed, so later entries arrive through
 * the Delegate methods. New entries are cached, but they only show when their tab is the current
 * one. Guild chat joining and the scene's destruction are hooked into LogManager as well.
 */
using UnityEngine;
using System.Collections.Generic;

public class LogScene : MonoBehaviour
{
    public LogMessageContainer LogMessageContainer;
    public LogMessageBox LogMessageBox;

    /// <summary>
    /// The tab whose messages were last requested; it decides where incoming entries show and where
    /// chat text is sent.
    /// </summary>
    private LogUIType _currentUIType;
    /// <summary>
    /// Entries for each tab, sorted by a timestamp key that ConvertManagerLogData makes unique. A
    /// tab's entry here is created only when its first log entry is converted.
    /// </summary>
    private Dictionary<LogUIType, SortedDictionary<int, LogUIData>> _logChatData = new Dictionary<LogUIType, SortedDictionary<int, LogUIData>>();
    /// <summary>
    /// Maps each tab to the LogManager log types it shows; filled once in Awake.
    /// </summary>
    private Dictionary<LogUIType, List<LogManager.LogType>> _managerLogType = new Dictionary<LogUIType, List<LogManager.LogType>>();
    /// <summary>
    /// Only OnLogTab changes this; ChatLog is the first tab announced in Start.
    /// </summary>
    private LogUIType _currentTab = LogUIType.ChatLog;
    private bool _start = false;

    void Awake()
    {
        List<LogManager.LogType> logTypeList = null;

        // Walks every enum value from GuildLog to Log in order. GuildLog shows both guild chat and
        // guild log entries, and each other tab shows one type.
        for (LogUIType logType = LogUIType.GuildLog; logType <= LogUIType.Log; ++logType)
        {
            logTypeList = new List<LogManager.LogType>();
            _managerLogType.Add(logType, logTypeList);

            switch (logType)
            {
                case LogUIType.GuildLog:
                    logTypeList.Add(LogManager.LogType.GChat);
                    logTypeList.Add(LogManager.LogType.GLog);
                    break;
                case LogUIType.GuildSupport:
                    logTypeList.Add(LogManager.LogType.GSupport_Request);
                    break;
                case LogUIType.GuildBattle:
                    logTypeList.Add(LogManager.LogType.GBattle);
                    break;
                case LogUIType.ChatLog:
                    logTypeList.Add(LogManager.LogType.Chat);
                    break;
                case LogUIType.Support:
                    logTypeList.Add(LogManager.LogType.Support_Request);
                    break;
                case LogUIType.Log:
                    logTypeList.Add(LogManager.LogType.Log);
                    break;
            }
        }
    }

    void Start()
    {
        // Announces the default tab to the whole hierarchy, then registers for guild chat join
        // notices.
        transform.root.BroadcastMessage(MessageID.LogMsg.OnLogTab.ToString(), _currentTab);
        LogManager.Instance.SetJoinedGuildChatDelegate(DelegateGuildChatJoined);
    }

    void OnLogTab(LogUIType tab)
    {
        _currentTab = tab;
    }

    void OnDestroy()
    {
        // Unregisters every callback, so LogManager no longer calls into this destroyed object.
        LogManager.Instance.SetJoinedGuildChatDelegate(null);
        LogManager.Instance.RemoveDelegate(DelegateGuildLog);
        LogManager.Instance.RemoveDelegate(DelegateGuildSupport);
        LogManager.Instance.RemoveDelegate(DelegateGuildBattle);
        LogManager.Instance.RemoveDelegate(DelegateChatLog);
        LogManager.Instance.RemoveDelegate(DelegateSupport);
        LogManager.Instance.RemoveDelegate(DelegateLog);
    }

    void SetDelegate(LogUIType logType)
    {
        List<LogManager.LogType> managerLogTypeList = null;

        // Each of the tab's LogManager types is bound to the one Delegate method for that tab.
        if (_managerLogType.TryGetValue(logType, out managerLogTypeList))
        {
            for (int i = 0; i < managerLogTypeList.Count; ++i)
            {
                switch (logType)
                {
                    case LogUIType.GuildLog:
                        LogManager.Instance.AddDelegate(managerLogTypeList[i], DelegateGuildLog);
                        break;
                    case LogUIType.GuildSupport:
                        LogManager.Instance.AddDelegate(managerLogTypeList[i], DelegateGuildSupport);
                        break;
                    case LogUIType.GuildBattle:
                        LogManager.Instance.AddDelegate(managerLogTypeList[i], DelegateGuildBattle);
                        break;
                    case LogUIType.ChatLog:
                        LogManager.Instance.AddDelegate(managerLogTypeList[i], DelegateChatLog);
                        break;
                    case LogUIType.Support:
                        LogManager.Instance.AddDelegate(managerLogTypeList[i], DelegateSupport);
                        break;
                    case LogUIType.Log:
                        LogManager.Instance.AddDelegate(managerLogTypeList[i], DelegateLog);
                        break;
                }
            }
        }
    }

    // Manager로부터 불리는 delegate
    void DelegateGuildLog(LogManager.LogData data)
    {
        ConvertAndSend(LogUIType.GuildLog, data);
    }

    void DelegateGuildSupport(LogManager.LogData data)
    {
        ConvertAndSend(LogUIType.GuildSupport, data);
    }

    void DelegateGuildBattle(LogManager.LogData data)
    {
        ConvertAndSend(LogUIType.GuildBattle, data);
    }

    void DelegateChatLog(LogManager.LogData data)
    {
        ConvertAndSend(LogUIType.ChatLog, data);
    }

    void DelegateSupport(LogManager.LogData data)
    {
        ConvertAndSend(LogUIType.Support, data);
    }

    void DelegateLog(LogManager.LogData data)
    {
        ConvertAndSend(LogUIType.Log, data);
    }

    /// <summary>
    /// Converting first caches the entry even when another tab is showing, so it appears when that
    /// tab is later replayed from the cache.
    /// </summary>
    void ConvertAndSend(LogUIType uiType, LogManager.LogData data)
    {
        LogUIData findData = ConvertManagerLogData(uiType, data);

        // 현재 패널에 데이터 전송
        if (uiType == _currentUIType)
        {
            LogMessageContainer.AddLogMessage(findData);
            LogMessageBox.AddLogMessage(findData);
        }
    }

    /// <summary>
    /// Called when guild chat joins. If the current tab has no cache yet, it loads it the same way as
    /// the first-time path in RequsetLogMessage.
    /// </summary>
    void DelegateGuildChatJoined()
    {
        // Loads only when the current tab has no cache yet; the loading indicator is hidden either
        // way.
        if (false == _logChatData.ContainsKey(_currentUIType))
        {
            GetLogManagerMessage(_currentUIType);
            SendAllMessage(_currentUIType);
            SetDelegate(_currentUIType);
        }
        Singleton<LoadingAnimationManager>.Instance.Hide(true);
    }

    void RequsetLogMessage(LogUIType logType)
    {
        // Every return path below hides this indicator again.
        Singleton<LoadingAnimationManager>.Instance.Show(-1f, true);

        _currentUIType = logType;

        if (LogUIType.ChatLog == logType)
        {
            // Without a current chat channel, the chat tab shows the no-chat-server panel and
            // loads nothing.
            if (null == LogManager.Instance.CurrentChannelInfo)
            {
                transform.root.BroadcastMessage(MessageID.LogMsg.SetNoChatServer.ToString());
                Singleton<LoadingAnimationManager>.Instance.Hide(true);
                return;
            }
        }

        // A true result means the tab was already cached and has just been replayed. A false
        // result has already shown the no-message panel.
        if (false == SendAllMessage(logType))
        {
            bool success = true;

            switch (logType)
            {
                case LogUIType.GuildLog:
                case LogUIType.GuildSupport:
                case LogUIType.GuildBattle:
                    // Guild tabs need a guild id above 0; otherwise the no-guild panel replaces
                    // the no-message one.
                    if (!IsGuildJoined())
                    {
                        transform.root.BroadcastMessage(MessageID.LogMsg.SetNoGuild.ToString());
                        Singleton<LoadingAnimationManager>.Instance.Hide(true);
                        success = false;
                    }
                    break;
            }

            if (success)
            {
                GetLogManagerMessage(logType);
                // Replays what was just fetched. If LogManager had nothing, there is still no
                // cache, and the no-message panel is shown again.
                SendAllMessage(logType);
                SetDelegate(logType);
                Singleton<LoadingAnimationManager>.Instance.Hide(true);
            }
        }
        else
        {
            Singleton<LoadingAnimationManager>.Instance.Hide(true);
        }
    }

    private void SendChatMessage(string text)
    {
        // Only the chat and guild log tabs send text; any other tab ignores it.
        switch (_currentUIType)
        {
            case LogUIType.ChatLog:
                LogManager.Instance.SendChatMsg(text);
                break;

            case LogUIType.GuildLog:
                LogManager.Instance.SendGuildChatMsg(text);
                break;
        }
    }

    void GetLogManagerMessage(LogUIType logType)
    {
        List<LogManager.LogType> managerLogTypeList = null;
        
        if ( _managerLogType.TryGetValue(logType, out managerLogTypeList))
        {
            for (int i = 0; i < managerLogTypeList.Count; ++i)
            {
                List<LogManager.LogData> logDataList = LogManager.Instance.GetLogData(managerLogTypeList[i]);

                // A type with no data in LogManager is skipped.
                if (null == logDataList)
                {
                    continue;
                }

                for (int j = 0; j < logDataList.Count; ++j)
                {
                    ConvertManagerLogData(logType, logDataList[j]);
                }
            }
        }
    }

    LogUIData ConvertManagerLogData(LogUIType uilogType, LogManager.LogData logData)
    {
        if (null == logData)
        {
            return null;
        }

        SortedDictionary<int, LogUIData> logChatDataList = null;

        if (false == _logChatData.TryGetValue(uilogType, out logChatDataList))
        {
            logChatDataList = new SortedDictionary<int, LogUIData>();
            _logChatData.Add(uilogType, logChatDataList);
        }

        LogUIData findData = null;

        // Only guild log entries with a positive MessageId are matched to an existing entry, by a
        // linear scan. A match takes the new LogData and keeps its key and position.
        if (LogUIType.GuildLog == uilogType)
        {
            if (0 < logData.MessageId)
            {
                foreach (KeyValuePair<int, LogUIData> value in logChatDataList)
                {
                    if (logData.MessageId == value.Value.MessageId)
                    {
                        value.Value.LogData = logData;
                        findData = value.Value;
                        break;
                    }
                }
            }
        }

        if (null == findData)
        {
            findData = new LogUIData(logData);
            
            // Entries with equal timestamps get the next free key. For example, with 100 and 101
            // taken, a third entry at 100 is stored under 102, so ties keep their arrival order.
            int uniqueTime = findData.Timestamp;
            while(logChatDataList.ContainsKey(uniqueTime))
            {
                ++uniqueTime;
            }

            logChatDataList.Add(uniqueTime, findData);
        }
        
        return findData;
    }

    bool SendAllMessage(LogUIType logType)
    {
        bool success = true;
        SortedDictionary<int, LogUIData> logChatDataList = null;

        if (_logChatData.TryGetValue(logType, out logChatDataList))
        {
            // Entries are sent in ascending key order, and each has its time refreshed first.
            foreach (KeyValuePair<int, LogUIData> value in logChatDataList)
            {
                value.Value.UpdateTime();

                LogMessageContainer.AddLogMessage(value.Value);
                LogMessageBox.AddLogMessage(value.Value);
            }
        }
        else
        {
            success = false;
            LogMessageBox.SetNoLogMessage();
        }

        return success;
    }

    bool IsGuildJoined()
    {
        return 0 < Singleton<UserManager>.Instance.UserData.GuildId;
    }

    #region LogManager's Packet
    /// <summary>
    /// Receives the RequestLogMessageInfo broadcast from rows and forwards the id to LogManager.
    /// </summary>
    void RequestLogMessageInfo(ulong messageId)
    {
        LogManager.Instance.RequestGuildLogInfo(messageId);
    }
    #endregion
}
