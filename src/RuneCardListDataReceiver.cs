/*
 * Starts the rune list flow. Start hides the panel and broadcasts a data request from the root.
 * SetRuneListData shows the panel before rebroadcasting the list, because BroadcastMessage skips
 * inactive objects.
 */
using UnityEngine;
using System.Collections.Generic;

public class RuneCardListDataReceiver : MonoBehaviour
{
    public GameObject RuneCardListPanel;
    public void SetRuneListData(List<Rune_RuneListScene> RData)
    {
        RuneCardListPanel.SetActive(true);
        transform.root.BroadcastMessage("RuneCardListDataIs", RData);
    }

	void Start ()
    {
        if (RuneCardListPanel.activeInHierarchy)
        {
            RuneCardListPanel.SetActive(false);
        }

        transform.root.BroadcastMessage(MessageID.RuneListManagementMsg.RequestRuneListData.ToString(), SendMessageOptions.DontRequireReceiver);
	}

    public void CloseRuneCardListPanel()
    {
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
        RuneCardListPanel.SetActive(false);
    }
}
