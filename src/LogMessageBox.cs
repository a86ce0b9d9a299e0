/*
 * Switches the log panel's three placeholder panels (no guild, no messages, no chat server) so
 * that at most one shows. When a tab is set up, it clears the message container and then asks for
 * that tab's messages. The private methods are reached by name through BroadcastMessage, such as
 * the SetNoGuild and SetNoChatServer broadcasts from LogScene.
 */
using UnityEngine;
using System.Collections;

public class LogMessageBox : MonoBehaviour
{
    public GameObject NoGuild;
    public GameObject NoMessage;
    public GameObject NoChatServer;

    public LogMessageContainer MessageContainer;

    private void SetMessageBox(LogUIType tap)
    {
        MessageContainer.RemoveAllMessage();
        NoGuild.SetActive(false);
        NoMessage.SetActive(false);
        NoChatServer.SetActive(false);
        StartCoroutine(RequsetLogMessage_Coroutine(tap));
    }

    private IEnumerator RequsetLogMessage_Coroutine(LogUIType tap)
    {
        // Waits one frame, so the request broadcast goes out on the next frame and not inside
        // SetMessageBox.
        yield return null;
        transform.root.BroadcastMessage(MessageID.LogMsg.RequsetLogMessage.ToString(), tap);
    }

    public void SetNoLogMessage()
    {
        NoGuild.SetActive(false);
        NoMessage.SetActive(true);
        NoChatServer.SetActive(false);
    }

    private void SetNoGuild()
    {
        NoGuild.SetActive(true);
        NoMessage.SetActive(false);
        NoChatServer.SetActive(false);
    }

    private void SetNoChatServer()
    {
        NoGuild.SetActive(false);
        NoMessage.SetActive(false);
        NoChatServer.SetActive(true);
    }

    public void AddLogMessage(LogUIData data)
    {
        // Any arriving message hides every placeholder.
        NoGuild.SetActive(false);
        NoMessage.SetActive(false);
        NoChatServer.SetActive(false);
    }
}
