/*
 * Hides the party list if it is showing, activates the candidate list panel and sends it the
 * received data as the CandidateListIs message.
 */
using UnityEngine;

public class CandidateListReceiver : MonoBehaviour 
{
    public GameObject candidateListPanel;
    public GameObject partyListPanel;
    private void SetCandidateListData(CandidateMembers data)
	{
		if(partyListPanel.activeInHierarchy == true)
		{
            partyListPanel.SetActive(false);

		}
		candidateListPanel.SetActive(true);
        candidateListPanel.SendMessage("CandidateListIs" , data);
	}
}
