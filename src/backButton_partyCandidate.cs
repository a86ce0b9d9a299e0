/*
 * Hides the candidate page if it is showing, then requests fresh party list data, the same request
 * PartyDataReceiver sends on Start.
 */
using UnityEngine;

public class backButton_partyCandidate : MonoBehaviour
{
    public GameObject candidatePage;

    public void Touched_Backbutton()
    {
        if (candidatePage.activeInHierarchy)
        {
            candidatePage.SetActive(false);
        }

        this.transform.root.BroadcastMessage(MessageID.PartyManagementMsg.RequestPartyListData.ToString());
    }
}
