/*
 * At Start it broadcasts RequestMenuData from the root. When SetMenuData receives the answer, it
 * shows the scout panel and closes the result panel. It then stores the balances in
 * DiamondContainer, copies the six prices to ScoutBasicPanelManager, and calls SetItemsPrice.
 */
using UnityEngine;

public class ScoutMenuDataReceiver : MonoBehaviour {
	public GameObject ScoutPanel;
	public GameObject ScoutResultPanel;
	public DiamondContainer diamondContainer;
	
	void Start(){
		transform.root.BroadcastMessage(MessageID.ScoutSceneMsg.RequestMenuData.ToString());	
	}
	
	void SetMenuData(ScoutDataList data){
		if(!ScoutPanel.activeInHierarchy){
			ScoutPanel.SetActive(true);
		}
		if(ScoutResultPanel.activeInHierarchy){
			ScoutResultPanel.SendMessage("ClosePopup");
		}
		
		diamondContainer.Gold = data.userGold;
		diamondContainer.Diamond = data.userDiamond;
		ScoutPanel.GetComponent<ScoutBasicPanelManager>().diaPrice = data.diamondScoutPrice;
		ScoutPanel.GetComponent<ScoutBasicPanelManager>().dia10Price = data.diamond10ScoutPrice;
		ScoutPanel.GetComponent<ScoutBasicPanelManager>().rarePrice = data.rareScoutPrice;
		ScoutPanel.GetComponent<ScoutBasicPanelManager>().rare10Price = data.rareScout10Price;
		ScoutPanel.GetComponent<ScoutBasicPanelManager>().goldPrice = data.goldScoutPrice;
		ScoutPanel.GetComponent<ScoutBasicPanelManager>().gold10Price = data.goldScout10Price;
		
		// The prices must be assigned before this call because SetItemsPrice reads them.
		ScoutPanel.GetComponent<ScoutBasicPanelManager>().SetItemsPrice();
	}
}
