/*
 * Fills the leader prompt with the card name and, on confirm, broadcasts SetCardLeader to the root
 * hierarchy.
 */
using UnityEngine;

public class LeaderPopup : MonoBehaviour {

    public UILabel message;

    public void SetLeaderPopupMessage(string cardname)
    {
        message.text = "["+cardname+"] Do you want to set as a leader?";
    }

    public void ConfirmedSetLeader()
    {
        transform.root.BroadcastMessage("SetCardLeader");
    }
}
