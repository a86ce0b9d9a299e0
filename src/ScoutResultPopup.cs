/*
 * Chooses a result popup by card count and forwards the list to it. While this popup is enabled,
 * goldBox is hidden. Disabling it shows goldBox again, plays a button sound and, in ScoutScene,
 * broadcasts RequestMenuData from the root.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScoutResultPopup : MonoBehaviour {

	List<ResultScoutCard> resultData;
	public GameObject popup1;
	public GameObject popup2;
	public GameObject goldBox;
	
	void OnEnable () 
	{	
		if(goldBox != null && goldBox.activeInHierarchy)
			goldBox.SetActive(false);
	}
	
	void OnDisable () 
	{
		if(goldBox != null)
			goldBox.SetActive(true);
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		ScoutResultPanelClose();
	}
	
	public void ScoutResultDataIs(List<ResultScoutCard> data)
	{
		resultData = data;
		if(popup1.activeInHierarchy){
			popup1.SetActive(false);
		}
		if(popup2 != null && popup2.activeInHierarchy){
			popup2.SetActive(false);
		}
		// One card goes to popup1 and two to ten cards go to popup2; any other count leaves both
		// hidden.
		switch(resultData.Count){
			case 1:
				popup1.SetActive(true);
				if(popup1.activeInHierarchy){
					popup1.SendMessage("ScoutResultCardListDataIs", resultData);
				}
				break;			
			case 2:
			case 3:
			case 4:
			case 5:
			case 6:
			case 7:
			case 8:
			case 9:
			case 10:
				popup2.SetActive(true);
				if(popup2.activeInHierarchy){
					popup2.SendMessage("ScoutResultCardListDataIs", resultData);
				}
				break;			
		}
	}
	
	public void ScoutResultPanelClose()
	{
		if(Singleton<SceneManager>.Instance.CurrentSceneName == "ScoutScene"){
		    transform.root.BroadcastMessage("RequestMenuData");
		}
	}

}
