/*
 * Enables this button each time it is enabled, except in the Stage scene where it is disabled. A
 * click outside Stage loads the Guild scene and broadcasts DestroyLog through the whole hierarchy.
 */
using UnityEngine;

public class LogGuildJoinButton : MonoBehaviour
{
    public void OnEnable()
    {
        if ("Stage" == Singleton<SceneManager>.Instance.CurrentSceneName)
        {
            GetComponent<UITextureButton>().isEnabled = false;
        }
        else
        {
            GetComponent<UITextureButton>().isEnabled = true;
        }
    }

    public void ClickJoinGuild()
    {
        if ("Stage" == Singleton<SceneManager>.Instance.CurrentSceneName)
        {
            return;
        }

        Singleton<SceneManager>.Instance.LoadScene("Guild", null, false);
        transform.root.BroadcastMessage(MessageID.LogMsg.DestroyLog.ToString());
    }
}
