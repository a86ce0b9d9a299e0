/*
 * Receives the guild member list, hides the main panel if it is showing, and forwards the list to
 * this object's components as GuildMemberDataIs.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuildMemberDataReceiver : MonoBehaviour {

	public GameObject GuildMainPanel;
	//----------------------------------
	
	private void SetGuildMemberData(List<GuildMember> data) {

		if (GuildMainPanel.activeInHierarchy) {
			GuildMainPanel.SetActive(false);
		}

		SendMessage("GuildMemberDataIs", data);
	}//SetGuildMemberData

}//class
