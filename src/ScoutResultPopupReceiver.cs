/*
 * Handles the OpenResultPopup broadcast: activates the result panel, passes it the card list
 * through ScoutResultDataIs, and in HeroListManagement closes the evolution popup.
 */
using UnityEngine;
using System.Collections.Generic;
public class ScoutResultPopupReceiver : MonoBehaviour {
	
	public GameObject ResultPanel;
	
	public void OpenResultPopup (List<ResultScoutCard> resultData)
	{
		ResultPanel.SetActive(true);
		if(ResultPanel.activeInHierarchy){
			ResultPanel.SendMessage("ScoutResultDataIs", resultData);
		}
		if(Singleton<SceneManager>.Instance.CurrentSceneName == "HeroListManagement"){
			transform.root.BroadcastMessage("CloseEvolutionPopup");
		}
	}
}
