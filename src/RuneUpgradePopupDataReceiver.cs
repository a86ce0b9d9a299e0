/*
 * Keeps the latest upgrade data and opens a new popup instance for it; once enabled, the instance
 * asks for that data through GetRuneDetailData.
 */
using UnityEngine;

public class RuneUpgradePopupDataReceiver : MonoBehaviour {
	public GameObject LevelUpPanel;
	
	private RuneUpgradeData Data;
	
	public void SetRuneUpgradeData(RuneUpgradeData data){
		
		Data = data;
		// Data is stored first because enabling the copy triggers its request for it.
		GameObject panel = (GameObject)GameObject.Instantiate(LevelUpPanel);
		panel.SetActive(true);
	}
	
	void Start(){
		
		if(LevelUpPanel.activeInHierarchy){
			LevelUpPanel.SetActive(false);
		}
	}
	
    private void GetRuneDetailData(GameObject obj){
		obj.BroadcastMessage("UpgradeInformationIs",Data);	
	}
}
