/*
 * Tracks whether a sub-popup is open through ShowSubPopup and HideSubPopup messages. CloseSubPopup
 * reports that state and broadcasts HideSubPopup to close it.
 */
using UnityEngine;

public class SubPopupClosedCheck : MonoBehaviour
{
    private bool _showPopup = false;

    private void ShowSubPopup()
    {
        _showPopup = true;
    }

    private void HideSubPopup()
    {
        _showPopup = false;
    }

    public bool CloseSubPopup()
    {
        // Captures the state first, because the broadcast may reach this object's own HideSubPopup
        // and clear the flag.
        bool showPopup = _showPopup;
        transform.root.BroadcastMessage(MessageID.PopupMsg.HideSubPopup.ToString());
        return showPopup;
    }

}
