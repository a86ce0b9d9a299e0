/*
 * At start, sets both switches without animation from the user's guild support and support request
 * flags. A click copies a switch's IsOn back into its flag. Closing broadcasts HideSubPopup, which
 * this panel also receives and answers by sending ClosePopup to its own object.
 */
using UnityEngine;

public class LogSettingPanel : MonoBehaviour
{
    public LogSettingOnOffSwitch GuildButton;
    public LogSettingOnOffSwitch ChatButton;

	// Use this for initialization
	void Start ()
    {
        if (Singleton<UserManager>.Instance.IsEnableGuildSupportRequest)
        {
            GuildButton.On(false);
        }
        else
        {
            GuildButton.Off(false);
        }

        if (Singleton<UserManager>.Instance.IsEnableSupportRequest)
        {
            ChatButton.On(false);
        }
        else
        {
            ChatButton.Off(false);
        }
	}

    public void ClickClose()
    {
        transform.root.BroadcastMessage(MessageID.PopupMsg.HideSubPopup.ToString());
    }

    public void ClickGuild()
    {
        Singleton<UserManager>.Instance.IsEnableGuildSupportRequest = GuildButton.IsOn;
    }

    public void ClickChat()
    {
        Singleton<UserManager>.Instance.IsEnableSupportRequest = ChatButton.IsOn;
    }

    private void HideSubPopup()
    {
        gameObject.SendMessage("ClosePopup");
    }
}
