/*
 * When detail data arrives, swaps the party list or candidate panel out for the detail view, and
 * restores whichever panel it hid when back is pressed.
 */
using UnityEngine;

public class DetailViewDataReceiver_PartyList : MonoBehaviour
{
    public GameObject DetailViewPanel;
    public GameObject PartyListPanel;
    public GameObject CandidatePanel;
    public GameObject MonsterEqPage;

    GameObject currentBackgroundPanel;

    /// <summary>
    /// 디테일뷰의 정보 출력
    /// </summary>
    public void SetDetailInformationData_party(CardDetailInformation data)
    {
        // The party list is checked before the candidate panel, and the panel that gets hidden is
        // remembered for Touched_BackButton.
        if (PartyListPanel.activeInHierarchy)
        {
            currentBackgroundPanel = PartyListPanel;
            PartyListPanel.SetActive(false);
        }
        else if (CandidatePanel.activeInHierarchy)
        {
            currentBackgroundPanel = CandidatePanel;
            CandidatePanel.SetActive(false);
        }

        if (MonsterEqPage.activeInHierarchy)
        {
            MonsterEqPage.SetActive(false);
        }

        DetailViewPanel.SetActive(true);

        // activeInHierarchy also requires every parent to be active, so the data is sent only if
        // the panel actually shows.
        if (DetailViewPanel.activeInHierarchy)
        {
            DetailViewPanel.SendMessage("DetailInformationIs", data);
        }
    }

    public void Touched_BackButton()
    {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);

        // Restores the panel hidden by the most recent detail request.
        currentBackgroundPanel.SetActive(true);

        if (DetailViewPanel.activeInHierarchy)
        {
            DetailViewPanel.SetActive(false);
        }
    }
}
