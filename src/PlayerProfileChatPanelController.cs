using UnityEngine;

public class PlayerProfileChatPanelController : MonoBehaviour
{
    /// <summary>
    /// 채팅 팝업 패널
    /// </summary>
    public PlayerProfileChatPanel ChatPanel;

    /// <summary>
    /// Awake
    /// </summary>
    private void Awake()
    {
        // Chat starts hidden until ShowChat is received.
        ChatPanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// 채팅창 보여줘~
    /// </summary>
    private void ShowChat(int targetId)
    {
        ChatPanel.gameObject.SetActive(true);
        ChatPanel.RequestMessageList(targetId);
    }
}
