/*
 * Asks the player to confirm a medal purchase. On OK it broadcasts the purchase request, closes
 * itself and keeps asking for the medal count.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Medal shop purchase check popup.
/// 
/// Attached Object: Check_purchaseMedalItem_Popup
/// </summary>
public class MedalShopPurchaseCheckPopup : MonoBehaviour {
	SelectedItemData_forMedalShop purchasedItem;
	public UILabel message;

	public void SeletedItemDataIs( SelectedItemData_forMedalShop data ) {
		purchasedItem = data;
		message.text = "Buy [" + purchasedItem.itemName + "] for [" + purchasedItem.itemPrice + "] Medals?";
	}
	
	public void Touched_okButton() {
        Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);

        transform.root.BroadcastMessage(MessageID.MedalShopSceneMsg.RequestPurchaseItem.ToString(), purchasedItem);
		StartCoroutine ("RequestMedalSet");
		SendMessage ("ClosePopup");

	}

	/// <summary>
	/// Loops without end, broadcasting a medal count request every 3 seconds for as long as the
	/// coroutine runs.
	/// </summary>
	IEnumerator RequestMedalSet() {
		while (true) {
			yield return new WaitForSeconds(3.0f);
			transform.root.BroadcastMessage(MessageID.MedalShopSceneMsg.RequestMedalCount.ToString());
		}
	}
}
