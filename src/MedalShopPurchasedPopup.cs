using UnityEngine;

/// <summary>
/// Medal shop purchased popup.
/// 
/// Attached Object: purchasePopup/Popup/ok
/// </summary>
public class MedalShopPurchasedPopup : MonoBehaviour {
	public UILabel messageid;

	public void SetResultLabel( string resultMessage ) {
		messageid.text = "This exchange " + resultMessage + " is completed. Can be found on the item list";	
	}

	/// <summary>
	/// Closing the popup asks for a fresh medal count.
	/// </summary>
	void OnDisable() {
		transform.root.BroadcastMessage(MessageID.MedalShopSceneMsg.RequestMedalCount.ToString ());
	}
}
