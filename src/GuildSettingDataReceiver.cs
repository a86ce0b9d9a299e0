/*
 * Receives guild setting data, activates the setting panel, and sends it the data as
 * GuildSettingDataIs.
 */
using UnityEngine;

public class GuildSettingDataReceiver : MonoBehaviour {

	public GameObject mainPanel;
	public GameObject settingPanel;
	//----------------------------------
	void SetGuildSettingData(GuildSettingData data) {
		settingPanel.SetActive(true);
		settingPanel.SendMessage("GuildSettingDataIs", data);
	}//SetGuildSettingData
}//class
