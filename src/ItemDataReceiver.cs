/*
 * Switches between the item list panel and the awake-target card panel. On Start it requests item
 * data; the item list or target list arrives by message and is forwarded to the panel that should
 * be visible.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemDataReceiver : MonoBehaviour {

	public GameObject ItemListPanel;
	public GameObject targetCardPanel;

	// Use this for initialization
	void Start () {
	
				this.transform.root.BroadcastMessage (MessageID.ItemListSceneMsg.RequestItemData.ToString());

	}
	
	public void SetItemDataList(List<ItemData> data){

		// Activation comes first because the data is only sent to a panel that is active in the
		// hierarchy.
		ItemListPanel.SetActive(true);
		if (ItemListPanel.activeInHierarchy) {
			
			ItemListPanel.SendMessage ("ItemDataListIs", data);
		}

		// Showing the item list always hides the target panel.
		if (targetCardPanel.activeInHierarchy){
			targetCardPanel.SetActive (false);
				}
	}

	public void SetTargetListData (List<ItemUseTargetCard> targetData){

			// An empty target list shows a message and leaves both panels as they were.
			if (targetData.Count == 0) {

				PopupManager.Instance.ShowMessage("There is no awake available card.",
				                                  			PopupTitle.None, PopupType.OK);
					return;
			

			}

			// The item panel is hidden and the target panel shown before the target list is sent
			// to it.
			if (ItemListPanel.activeInHierarchy) {
					ItemListPanel.SetActive (false);
				}
		
			targetCardPanel.SetActive (true);
			if (targetCardPanel.activeInHierarchy) {
			
				targetCardPanel.SendMessage ("TargetDataListIs", targetData);
		}
	}
}
