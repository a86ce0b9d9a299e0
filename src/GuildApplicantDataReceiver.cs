/*
 * Switches between the guild main panel and the applicant panel. When the applicant list arrives,
 * it hides the main panel and passes the list to this object's other components.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuildApplicantDataReceiver : MonoBehaviour {

	public GameObject mainPanel;
	public GameObject applicantPanel;
	//----------------------------------

	private void SetApplicantList(List<ApplicantData> data) {

		if (mainPanel.activeInHierarchy) {

			mainPanel.SetActive(false);
		}

		// Forwards the list to components on this object through the ApplicantDataListIs message.
		SendMessage("ApplicantDataListIs", data);
	}//SetApplicantList

	public void Touched_BackButton() {
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);

		// Guild main data is requested again only when leaving a visible applicant panel. The main
		// panel is reactivated either way.
		if (applicantPanel.activeInHierarchy) {
			applicantPanel.SetActive(false);
			transform.root.BroadcastMessage(MessageID.GuildUIMsg.RequestGuildMainData.ToString());
		}
		mainPanel.SetActive(true);
	}//Touched_BackButton

	private void EscapeSubScene() {
		transform.root.BroadcastMessage(MessageID.GuildUIMsg.RequestGuildMainData.ToString());
	}//EscapeSubScene
}//class
