/*
 * Requests party list data on Start. When the data arrives, it shows the party list panel, passes
 * the data to that panel's children and to the MP bonus script, and hides the candidate and detail
 * panels.
 */
using UnityEngine;

public class PartyDataReceiver : MonoBehaviour
{
    public GameObject partyListPanel;
    public GameObject DetailViewPanel;
    public GameObject CandidatePanel;

    public PartyListMpBonus mpBonusScript;

	private void Start()
	{
        transform.root.BroadcastMessage(MessageID.PartyManagementMsg.RequestPartyListData.ToString());
	}

    /// <summary>
    /// 파티 정보 설정. 각 위치, 멤버 정보, 파티 보너스 MP
    /// </summary>
	public void SetPartyListData(PartyListData data)
    {
        partyListPanel.SetActive(true);

        // The data is forwarded only when the panel and all of its parents are active.
        if(partyListPanel.activeInHierarchy)
        {
            partyListPanel.BroadcastMessage("PartyDataListIs", data);
            mpBonusScript.SetMpBonus(data.PartyMpBonus);
        }
		
        if(CandidatePanel.activeInHierarchy)
		{
			CandidatePanel.SetActive(false);
		}
        if(DetailViewPanel.activeInHierarchy)
		{
			DetailViewPanel.SetActive(false);
		}
	}
}
