/*
 * Runs the gem store screen. On start it refreshes the currency display, hides the timer and
 * broadcasts a store-data request, and it forwards the reply to the store panel.
 * RequestPurchaseItem stores the chosen item, and GemStorePurchaseResult reads it, shows a popup
 * for the outcome and clears it.
 */
using UnityEngine;

public class GemStoreDataReceiver : MonoBehaviour
{
	GemStoreData Data; 	//スクロールに入れるジェム購入リスト

	public GameObject storePanel;						//ストアパネル
	public GemStoreDiamondContainer DiamondContainer;	//所持金額表示パネル
	public GameObject LimitedTimer;						//制限時間表示パネル

	storeItem _currentPurchaseItem;

	void Start ()
	{
		DiamondContainer.Refresh();

		if (LimitedTimer.activeInHierarchy)
			LimitedTimer.SetActive(false);
		
		this.transform.root.BroadcastMessage(MessageID.GemStoreMsg.RequestGemStoreData.ToString());
	}

	void SetGemStoreData(GemStoreData data)
	{
		Data = data;

		storePanel.SendMessage( "GetStoreDataIs" , Data);
	}

	void GemStorePurchaseResult(bool succeed)
	{
		// A result that arrives with no pending item is ignored.
		if (_currentPurchaseItem == null)
			return;

		if (succeed)
		{
			DiamondContainer.Refresh();
			 
			if (_currentPurchaseItem.ItemType != storeItem.StoreItemType.MonthlyCard)
				Singleton<PopupManager>.Instance.ShowMessage("Purchased\nYou bought " + _currentPurchaseItem.Count + " Gems", PopupTitle.None, PopupType.OK);
			else
				Singleton<PopupManager>.Instance.ShowMessage("Rewards Card\nPurchased.", PopupTitle.None, PopupType.OK);
		}
		else
		{
			Singleton<PopupManager>.Instance.ShowMessage("Purchase failed.", PopupTitle.None, PopupType.OK);
		}

		// Clearing here makes any repeated result for the same purchase a no-op.
		_currentPurchaseItem = null;
	}

	void RequestPurchaseItem(storeItem item)
	{
		// Overwrites any pending item, so only the latest request gets a result popup.
		_currentPurchaseItem = item;
	}
}
