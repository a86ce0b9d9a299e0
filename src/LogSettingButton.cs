/*
 * Hides the settings panel at start; a click shows it and broadcasts ShowSubPopup through the
 * hierarchy.
 */
using UnityEngine;

public class LogSettingButton : MonoBehaviour
{
    public GameObject SettingPanel;

    void Start()
    {
        SettingPanel.SetActive(false);
    }

    public void ClickSetting()
    {
        SettingPanel.SetActive(true);
        transform.root.BroadcastMessage(MessageID.PopupMsg.ShowSubPopup.ToString());
    }
}
