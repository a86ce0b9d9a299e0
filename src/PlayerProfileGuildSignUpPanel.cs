/*
 * Creates the guild sign-up confirmation popup under this object the first time it is asked for,
 * then reuses it. Each later request reactivates the popup and passes the guild data on by
 * message. The handler names match the profile messages broadcast by name through the root.
 */
using UnityEngine;

public class PlayerProfileGuildSignUpPanel : MonoBehaviour
{
    public int PanelDepth = 310;
    GameObject _signPanel = null;

    void Start()
    {

    }

    void Update()
    {

    }
    void OpenGuildSignUpDetailInfo(GuildSearchResultData data)
    {
        // The popup is built only once, so its depth, parent, position and scale are set only when
        // it is created; later calls just reuse it.
        if (null == _signPanel)
        {
            _signPanel = Singleton<ResourceManager>.Instance.GetGameObject(ResourceType.GameObject.UI_Prefab,
                ResourceManager.UI_Prefab.GuildSignConfirmPopup.ToString());

            _signPanel.GetComponent<UIPanel>().depth = PanelDepth;

            _signPanel.transform.parent = transform;
            _signPanel.transform.localPosition = Vector3.zero;
            _signPanel.transform.localScale = Vector3.one;
        }
        _signPanel.SetActive(true);
        _signPanel.BroadcastMessage("SignUpConfirmPopupOn", data);
    }

    void RemovePopup(GameObject gameObject)
    {
        // Only the removal of this panel's own popup is reported to the root as a closed profile
        // popup; any other object is ignored.
        if (_signPanel == gameObject)
            transform.root.BroadcastMessage(MessageID.PlayerProfileMsg.ClosedProfilePopup.ToString());
    }

    void CloseProfilePopup()
    {
        if (null != _signPanel)
            _signPanel.SetActive(false);
    }
}
