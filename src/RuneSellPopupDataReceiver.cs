/*
 * Opens the sell popup with the quoted price. After a sale, it opens the result popup with the
 * gold earned and asks for the rune list to be reloaded.
 */
using UnityEngine;

public class RuneSellPopupDataReceiver : MonoBehaviour {
	public GameObject SellPopup;
	public GameObject SellResultPopup;
	
	public void SetRunePrice(int gold){
		SellPopup.SetActive(true);
		
		if(SellPopup.activeInHierarchy){
			SellPopup.SendMessage("TotalPriceIs",gold);	
		}
	}
	
	public void EarnedGold(int gold){
		SellResultPopup.SetActive(true);
		transform.root.BroadcastMessage(MessageID.RuneListManagementMsg.RequestRuneListData.ToString());
		
		if(SellResultPopup.activeInHierarchy){
			SellResultPopup.SendMessage("EarnedGoldIs",gold);
		}
	}
}
