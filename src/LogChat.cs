/*
 * Switches the log window's chat input between two objects, On and Off, by the selected log tab,
 * and broadcasts submitted chat text to the root.
 */
using UnityEngine;


/// <summary>
/// Logチャット
/// </summary>
public class LogChat : MonoBehaviour {
    public GameObject On;
    public GameObject Off;


    //
    // Messages
    //
    private void SetMessageBox(LogUIType tab)
    {
        // Both are hidden first, so a tab value missing from the switch leaves neither shown.
        On.SetActive(false);
        Off.SetActive(false);

        // Only GuildLog and ChatLog show On. GuildSupport, GuildBattle, Support and Log show Off.
        switch (tab)
        {
            // guild
            case LogUIType.GuildLog:
            {
                On.SetActive(true);
                break;
            }

            // guild
            case LogUIType.GuildSupport:
            {
				Off.SetActive(true);
                break;
            }

            // guild
            case LogUIType.GuildBattle:
            {
				Off.SetActive(true);
                break;
            }

            // personal
            case LogUIType.ChatLog:
            {
                On.SetActive(true);
                break;
            }

            // personal
            case LogUIType.Support:
            {
                Off.SetActive(true);
                break;
            }

            // personal
            case LogUIType.Log:
            {
                Off.SetActive(true);
                break;
            }

            // default
            default:
            {
                break;
            }
        }
    }

    /// <summary>
    /// With no guild, only Off is shown.
    /// </summary>
    private void SetNoGuild()
    {
        On.SetActive(false);
        Off.SetActive(true);
    }

    /// <summary>
    /// With no chat server, only Off is shown, the same as having no guild.
    /// </summary>
    private void SetNoChatServer()
    {
        On.SetActive(false);
        Off.SetActive(true);
    }

    //
    // Events
    //
    public void ChatSubmit(UIInput input)
    {
        // Empty text is not sent, but the input is cleared in every case.
        if (string.Empty != input.value)
        {
            transform.root.BroadcastMessage(
                MessageID.LogMsg.SendChatMessage.ToString(),
                input.value);
        }
        input.value = string.Empty;
    }
}
