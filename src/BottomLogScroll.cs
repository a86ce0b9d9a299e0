/*
 * Shows chat, log, notice and guild-battle messages one at a time in a bottom ticker. Messages
 * from LogManager delegates are trimmed and queued in _textList. NextMessage takes the head of the
 * queue, writes it to the next label in the UILableList ring, slides the old label out and the new
 * one in, then waits ChangeDelay seconds before taking the next. While a message is on screen
 * _delay is true, so new arrivals only queue. When the queue runs dry _delay stays false, and the
 * next arrival restarts the cycle at once.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class BottomLogScroll : MonoBehaviour
{
    class LabelInfo
    {
        public enum LabelType
        {
            Normal,
            Notice
        }

        public string Text;
        public LabelType Type;

        public LabelInfo(LabelType type, string text)
        {
            Type = type;
            Text = text;
        }
    }

    public UILabel[] UILableList;
    public Color NormalLabelColor;
    public Color NoticeLabelColor;
    public float ChangeDelay = 2f;
    public float VisibleSpeed = 0.5f;
    /// <summary>
    /// Vertical step between label slots: a label at y = 32 sits above the view, at 0 in view, and
    /// at -32 below it.
    /// </summary>
    float _logVerticalMargine = 32;

    List<LabelInfo> _textList = new List<LabelInfo>();
    /// <summary>
    /// Longer texts are cut to 75 characters plus "...", so an 80-character text shows as 78
    /// characters.
    /// </summary>
    int _limitLength = 75;
    UIWidget _widget;
    int _currentIndex;
    bool _delay;
    /// <summary>
    /// Guild-battle messages whose id is at or below this value are dropped. LogManager supplies
    /// the value through the delegate registered in Start, and incoming messages never raise it.
    /// </summary>
    ulong _lastGuildBattleLogId;

    void Start()
    {
        LogManager.Instance.SetGuildBattleLastLogIdDelegate(GuildBattleLastLogIdDelegate);
        _widget = GetComponent<UIWidget>();
        Reset();
    }

    void GuildBattleLastLogIdDelegate(ulong lastGuildBattleLogId)
    {
        _lastGuildBattleLogId = lastGuildBattleLogId;
    }

    void OnEnable()
    {
        LogManager.Instance.AddDelegate(LogManager.LogType.Chat, DelegateChatLog);
        LogManager.Instance.AddDelegate(LogManager.LogType.Log, DelegateLog);
        LogManager.Instance.AddDelegate(LogManager.LogType.Notice, DelegateNotice);
        LogManager.Instance.AddDelegate(LogManager.LogType.GBattle, DelegateGuildBattleLog);
    }

    void OnDisable()
    {
        LogManager.Instance.RemoveDelegate(DelegateChatLog);
        LogManager.Instance.RemoveDelegate(DelegateLog);
        LogManager.Instance.RemoveDelegate(DelegateNotice);
        LogManager.Instance.RemoveDelegate(DelegateGuildBattleLog);

        Reset();
    }


    void DelegateChatLog(LogManager.LogData data)
    {
        NewMessage(data.Text);
    }

    void DelegateLog(LogManager.LogData data)
    {
        NewMessage(data.Text);
    }

    void DelegateGuildBattleLog(LogManager.LogData data)
    {
        if(_lastGuildBattleLogId < data.MessageId) NewMessage(data.Text);
    }

    void DelegateNotice(LogManager.LogData data)
    {
        NoticeMessage(data.Text);
    }

    void Reset()
    {
        // 텍스트 초기화
        for (int i = 0; i < UILableList.Length; i++)
        {
            if (UILableList[i] == null)
            {
                continue;
            }

            UILableList[i].text = string.Empty;

            var pos = UILableList[i].transform.localPosition;
            // After a reset the labels stand at y = 0, 32, 64 and so on, so only index 0 is in
            // view.
            pos.y = i * _logVerticalMargine;
            UILableList[i].transform.localPosition = pos;
        }

        _currentIndex = 0;

        _textList.Clear();
    }

    void NoticeMessage(string text)
    {
        if (string.IsNullOrEmpty(text))
            return;

        if (_limitLength < text.Length)
            text = text.Substring(0, _limitLength) + "...";

        // While a message is showing, the notice goes in front of the first normal message. If the
        // queue has only notices or is empty, the notice goes at the end.
        if (_delay)
        {
            bool queued = false;
            for (int i = 0; i < _textList.Count; i++)
            {
                if (_textList[i].Type == LabelInfo.LabelType.Normal)
                {
                    _textList.Insert(i, new LabelInfo(LabelInfo.LabelType.Notice, text));
                    queued = true;
                    break;
                }
            }
            // Example: with [notice, normal A] queued, a new notice goes to index 1, ahead of A.
            // With only notices queued, it goes last.
            if (!queued)
                _textList.Add(new LabelInfo(LabelInfo.LabelType.Notice, text));
        }
        else
        {
            _textList.Add(new LabelInfo(LabelInfo.LabelType.Notice, text));
            NextMessage();
        }
    }

    void NewMessage(string text)
    {
        if (string.IsNullOrEmpty(text))
            return;

        if (_limitLength < text.Length)
            text = text.Substring(0, _limitLength) + "...";

        _textList.Add(new LabelInfo(LabelInfo.LabelType.Normal, text));

        if (!_delay)
        {
            NextMessage();
        }
    }

    void DelayMessage()
    {
        // The tween animates nothing, since UpdateDelay ignores its value. It serves as a
        // ChangeDelay-second timer on unscaled time, and when it completes the next message is
        // shown.
        DOTween.To(UpdateDelay, 0, 1f, ChangeDelay)
            .SetUpdate(true).OnComplete(NextMessage);
    }

    void UpdateDelay(float value)
    {

    }

    void NextMessage()
    {
        // Cleared first so that, when the queue is empty, the ticker goes idle and the next
        // NewMessage or NoticeMessage shows at once.
        _delay = false;

        if (0 < _textList.Count)
        {
            int nextIndex = _currentIndex + 1;
            // Labels are used as a ring: with three labels, index 2 wraps to 0.
            if (UILableList.Length <= nextIndex)
            {
                nextIndex = 0;
            }

            UILableList[nextIndex].text = _textList[0].Text;
            switch (_textList[0].Type)
            {
                case LabelInfo.LabelType.Normal:
                    UILableList[nextIndex].color = NormalLabelColor;
                    break;
                case LabelInfo.LabelType.Notice:
                    UILableList[nextIndex].color = NoticeLabelColor;
                    break;
            }

            _textList.RemoveAt(0);

            var nextPos = UILableList[nextIndex].transform.localPosition;
            // The incoming label is parked one step above, then slides down to 0 while the
            // outgoing label slides to -32. Both moves take 0.3 seconds, and the end of the
            // incoming move starts the delay.
            nextPos.y = _logVerticalMargine;
            UILableList[nextIndex].transform.localPosition = nextPos;

            UILableList[_currentIndex].gameObject.transform.DOLocalMoveY(_logVerticalMargine * -1, 0.3f).SetUpdate(true);
            UILableList[nextIndex].gameObject.transform.DOLocalMoveY(0, 0.3f).SetUpdate(true).OnComplete(DelayMessage);
            
            _currentIndex = nextIndex;
            _delay = true;
        }
    }
}
