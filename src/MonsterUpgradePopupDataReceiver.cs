/*
 * Stores upgrade data, records which panel sits behind the popup, and instantiates the popup. The
 * popup later pulls the data through GetUpgradeData and the panel name through
 * returnCurrentBGpanelName.
 */
using UnityEngine;

public class MonsterUpgradePopupDataReceiver : MonoBehaviour 
{
	public GameObject UpgradePopup;
	public GameObject CardlistPanel;
	private GameObject currentBackgroundPanel;

	public GameObject UIRoot;
	private MonsterUpgradeData Data;
	
	public void SetMonsterUpgradeData (MonsterUpgradeData data)
	{
		Data = data;

		// panel of background = CardlistPanel || MonsterDetailView
		GameObject detailView = GameObject.Find("MonsterDetailView");
		if(detailView != null){
			currentBackgroundPanel = detailView;
		}
		// Checked second, so the card list wins when both panels are present.
		if(CardlistPanel.activeInHierarchy){
			currentBackgroundPanel = CardlistPanel;
		}

		Instantiate(UpgradePopup);
	}

	private void GetUpgradeData(GameObject obj){
		obj.BroadcastMessage("UpgradeInformationIs", Data);
	}

	public void returnCurrentBGpanelName ()
	{
		// If neither panel was found, the field is null and reading its name throws.
		transform.root.BroadcastMessage ("SetBgPanelName", currentBackgroundPanel.name);
	}
}
