using UnityEngine;

/// <summary>
/// Medal shop purchase popup receiver.
/// 
/// Attached Object: UIRoot/purchasePopup
/// </summary>
public class MedalShopPurchasePopupReceiver : MonoBehaviour {
	public GameObject purchasePopup;
	
	public void SetPurchaseData( SelectedItemData_forMedalShop data ) {
		// The popup must be active before SendMessage, and the message is sent only if activation
		// took effect.
		purchasePopup.SetActive (true);
		if (purchasePopup.activeInHierarchy) {
			purchasePopup.SendMessage ("SeletedItemDataIs", data);
		}
	}
}
