/*
 * Requests a row's message details once its id is above 0 and its world y lies strictly between -3
 * and 3, by broadcasting RequestLogMessageInfo with the id. The request flag limits this to one
 * request. Arriving data also sets the flag and plays the widget animation.
 */
using UnityEngine;

public class LogMessageInfoAsync : MonoBehaviour
{
    private ulong _messageId;
    private bool _messageInfoRequest;

    void SetLogMessageId(ulong messageId)
    {
        _messageId = messageId;
    }

    void SetLogMessageInfo(LogUIData data)
    {
        _messageInfoRequest = true;

        GetComponent<WidgetEnableAnimation>().StartAnimation(false);
    }

    void Update()
    {
        if (false == _messageInfoRequest && 0 < _messageId)
        {
            if (-3 < transform.position.y)
            {
                if ( 3 > transform.position.y)
                {
                    Debug.Log("RequestMessageInfo:" + _messageId +" name:"+name);
                    transform.root.BroadcastMessage(MessageID.LogMsg.RequestLogMessageInfo.ToString(), _messageId);
                    _messageInfoRequest = true;
                }
            }
        }
    }
    
}
