/*
 * Opens the sell popup when a price arrives and hands it the stored sell list before the price.
 * After a sale it shows a result message whose callback resets state and scrolling and re-requests
 * list data.
 */
using UnityEngine;
using System.Collections.Generic;
public class MonsterSellPopupDataReceiver : MonoBehaviour
{
	public GameObject SellPopup;
	public GameObject SellResultPopup;
	private List<string> sellArray;
	
	public void SetCardsPrice (int gold)
	{
		SellPopup.SetActive (true);
		if (SellPopup.activeInHierarchy)
		{
			// A null list sends a one-item placeholder so the prompt is singular; an empty list
			// sends nothing and keeps the popup's previous count.
			if (sellArray != null)
			{
				if (sellArray.Count > 0)
				{ SellPopup.SendMessage ("SellListCountIs", sellArray); }
			}
			else
			{
				List<string> tempList = new List<string> ();
				tempList.Add ("temp");
				SellPopup.SendMessage ("SellListCountIs", tempList);
			}
			// Sent after the count because TotalPriceIs picks its wording from that count.
			SellPopup.SendMessage ("TotalPriceIs", gold);
		}
	}
	
	private void SellListIs (List<string> sellList)
	{
		sellArray = sellList;
	}
	
	public void EarnedGold (int gold)
	{
		Singleton<PopupManager>.Instance.ShowMessage (PopupNumber.Result_Sell, RefreshMonsterList, new object[] { gold });
	}

	private void RefreshMonsterList (bool ok)
	{
		transform.root.BroadcastMessage ("ResetState", SendMessageOptions.DontRequireReceiver);
		transform.root.BroadcastMessage ("ScrollPositionReset");
		transform.root.BroadcastMessage (MessageID.MonsterCardManagementMsg.RequestMonsterListData.ToString (), SendMessageOptions.DontRequireReceiver);
	}
}
