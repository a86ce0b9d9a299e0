/*
 * Routes guild main data. A member of a guild gets the main panel, filled with resource and
 * information data, and the create container is closed. A user without a guild gets the main panel
 * hidden and the create container opened. Battle data is forwarded only while the main panel is
 * visible.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuildMainDataReceiver : MonoBehaviour {

	public GameObject GuildMainPanel;

	private GameObject CreatePanel;

	//----------------------------------
 
	private void SetGuildMainData(GuildMainData data) {
		if (data.isJoinedGuild) {

			GuildMainPanel.SetActive(true);

			// SetActive(true) alone does not make the panel active in the hierarchy if a parent is
			// inactive, so the broadcasts only run when it really is.
			if (GuildMainPanel.activeInHierarchy) {
				GuildMainPanel.BroadcastMessage("GuildResourceIs", data);
				GuildMainPanel.BroadcastMessage("GuildInformationIs", data);
				transform.root.BroadcastMessage("CloseGuildCreateContainer", SendMessageOptions.DontRequireReceiver);
			}

		} else if (!data.isJoinedGuild) {

			// Unlike the branch above, this one tolerates a missing panel reference.
			if (GuildMainPanel != null) {
				GuildMainPanel.SetActive(false);
			}
			transform.root.BroadcastMessage("OpenGuildCreateContainer");
		}
	}//SetGuildMainData

	private void SetGuildBattleData(List<GuildBattleData> data) {

		if (GuildMainPanel.activeInHierarchy) {
			GuildMainPanel.BroadcastMessage("GuildBattleDataIs", data);
		} else {
			Debug.Log("GuildPage not loaded");
		}
	}//SetGuildBattleData

	private void ClearGuildBattleData(){
		GuildMainPanel.BroadcastMessage("ClearBattleData");
	}
}//class
