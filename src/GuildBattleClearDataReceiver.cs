/*
 * Opens the guild battle clear or failed popup, restores its scale to one, and passes the loot
 * data on to that popup's SetData so it can fill its reward slots.
 */
using UnityEngine;

public class GuildBattleClearDataReceiver : MonoBehaviour {
	
	public GameObject ClearPopup;
	public GameObject FailedPopup;
	
	public void SetClearData(RootingData data){
		
		ClearPopup.SetActive(true);
		ClearPopup.transform.localScale = Vector3.one;
		
		if(ClearPopup.activeInHierarchy){
			ClearPopup.GetComponent<GuildBattleClearPopup>().SetData(data);
		}
	}
	
	public void SetFailedData(RootingData data){
		
		FailedPopup.SetActive(true);
		FailedPopup.transform.localScale = Vector3.one;
		
		if(FailedPopup.activeInHierarchy){
			FailedPopup.GetComponent<GuildBattleFailedPopup>().SetData(data);
		}
	}

}
