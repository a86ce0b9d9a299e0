/*
 * Shows the NoMessage indicator or hides it, and passes a clear-all request on to its container.
 * AddMessage only hides the indicator and does not use msgId.
 */
using UnityEngine;

public class PlayerProfileMessageBox : MonoBehaviour
{
    public GameObject NoMessage;
    public PlayerProfileMessageContainer MessageContainer;

    void OnEnable()
    {
    }

    void SetNoMessage()
    {
        NoMessage.SetActive(true);
    }


    public void AddMessage(ulong msgId)
    {
        NoMessage.SetActive(false);
    }

    public void RemoveAllMessage()
    {
        MessageContainer.RemoveAllMessage();
    }
}
