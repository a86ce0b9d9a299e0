/*
 * Opens the player profile for a log row's user, except in the Stage scene. After the
 * PlayerProfile scene loads, the profile is requested for UserId, or for TargetUserId when UserId
 * is 0. For example, UserId 0 and TargetUserId 42 request profile 42.
 */
using UnityEngine;

public class LogMessageUserInfo : MonoBehaviour
{
    private LogUIData _logUIData;

    void SetLogMessageInfo(LogUIData data)
    {
        _logUIData = data;

        GetComponent<WidgetEnableAnimation>().StartAnimation(false);
    }

    public void ClickLog()
    {
        if ("Stage" == Singleton<SceneManager>.Instance.CurrentSceneName)
        {
            return;
        }

        Debug.Log("ClickLog:" + _logUIData.UserId);

        if (0 < _logUIData.UserId || 0 < _logUIData.TargetUserId)
        {
            Singleton<SceneManager>.Instance.LoadScene("PlayerProfile", LoadedPlayerProfile, false);
        }
    }

    void LoadedPlayerProfile()
    {
        int targetId = _logUIData.UserId;
        if (targetId == 0) targetId = _logUIData.TargetUserId;

        if (0 < targetId)
        {
            transform.root.BroadcastMessage(MessageID.PlayerProfileMsg.RequestProfileInfo.ToString(), targetId);
        }
    }
}
