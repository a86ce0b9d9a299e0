/*
 * Runs incoming chat lines through a one-line ticker. LogManager hands each chat line to
 * NewMessage, which queues it. NextMessage slides the old label out and the new one in, then
 * DelayMessage waits ChangeDelay seconds before the next line. _delay stays true from the start of
 * a slide until that wait ends, so lines that arrive meanwhile only queue. Every tween uses
 * independent update, so the ticker runs even while timeScale is 0.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class StageLogScroll : MonoBehaviour
{
    public UILabel[] UILableList;

    private int _currentIndex;
    private bool _delay;
    public float ChangeDelay = 2f;
    public float VisibleSpeed = 0.5f;
    private float _logVerticalMargine = 32f;
    private List<string> _textList = new List<string>();
    private int _limitLength = 30;

    void Start() {
        Reset();
    }

    void OnEnable() {        
        LogManager.Instance.AddDelegate(LogManager.LogType.Chat, DelegateChatLog);
    }

    void OnDisable() {
        LogManager.Instance.RemoveDelegate(DelegateChatLog);
        Reset();
    }

    void DelegateChatLog(LogManager.LogData data) {
        NewMessage(data.Text);
    }
    /// <summary>
    /// Stacks label i at i times 32 and clears it, then drops any queued lines; this also runs on
    /// disable.
    /// </summary>
    void Reset()
    {
        for (int i = 0; i < UILableList.Length; ++i)
        {
            Vector3 position = UILableList[i].transform.localPosition;                    
            position.y = i * _logVerticalMargine;            
            UILableList[i].transform.localPosition = position;                    
            UILableList[i].text = string.Empty;
        }

        _currentIndex = 0;
        _textList.Clear();
    }

    void NewMessage(string text)
    {        
        // A 40-character line keeps its first 30 characters plus "...", 33 characters in all.
        if (_limitLength < text.Length) {
            text = text.Substring(0, _limitLength) + "...";
        }

        Debug.Log("NewMessage:" + text);
        
        _textList.Add(text);
        if (!_delay) {
            NextMessage();
        }
    }

    void DelayMessage() {
        Debug.Log("DelayMessage");

        _delay = true;
        // The tweened value is not used; the tween serves as a timer that calls NextMessage after
        // ChangeDelay seconds.
        DOTween.To(UpdateDelay, 0, 1, ChangeDelay).OnComplete(NextMessage).SetUpdate(true);
    }

    void UpdateDelay(float value) {
    }
    void NextMessage()
    {
        Debug.Log("NextMessage:" + _textList.Count);

        _delay = false;
        if (0 < _textList.Count)
        {        
            // Labels are used round-robin: with three labels, the index goes 1, 2, 0, 1 from the
            // starting value 0.
            int index = _currentIndex + 1;
            if (UILableList.Length <= index)
                index = 0;
            
            UILableList[index].text = _textList[0];
            _textList.RemoveAt(0);
            _delay = true;
        
            // The incoming label starts 32 units up and slides to 0 while the current one slides
            // to -32, both over 0.3 s.
            Vector3 position = UILableList[index].transform.localPosition;                    
            position.y = _logVerticalMargine;           
            UILableList[index].transform.localPosition = position;
        
            UILableList[_currentIndex].gameObject.transform.DOLocalMoveY(_logVerticalMargine * -1f, 0.3f).SetUpdate(true);
            UILableList[index].gameObject.transform.DOLocalMoveY(0f, 0.3f).OnComplete(DelayMessage).SetUpdate(true);

            _currentIndex = index;
        }
    }
}
