/*
 * Receives guild facility data, hides the main panel if it is showing, and forwards the data to
 * this object's components as FacilityDataIs.
 */
using UnityEngine;

public class GuildFacilityDataReceiver : MonoBehaviour {

	public GameObject mainPanel;
	//----------------------------------

	private void SetGuildFacilityData(GuildFacilityData data) {
		if (mainPanel.activeInHierarchy) {
			mainPanel.SetActive(false);
		}
		SendMessage("FacilityDataIs", data);
	}//SetGuildFacilityData
}//class
