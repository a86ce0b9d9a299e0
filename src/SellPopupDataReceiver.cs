/*
 * Shows the sell popup and, after gold is earned, requests fresh hero list data and shows the
 * result popup, whose close callback resets the scroll, rechecks the card count and hides the sell
 * popup.
 */
using UnityEngine;

public class SellPopupDataReceiver : MonoBehaviour
{
	public GameObject SellPopup;
	public GameObject SellResultPopup;

	public void SetCardsPrice(int gold)
	{
		SellPopup.SetActive(true);
	}

	private void EarnedGold(int gold)
	{
		transform.root.BroadcastMessage(MessageID.HeroManagement.RequestHeroListData.ToString());

		// closeResultPopup runs when the result popup is closed.
		Singleton<PopupManager>.Instance.ShowMessage(PopupNumber.Result_Sell, closeResultPopup, gold);
	}

	void closeResultPopup(bool ok)
	{
		transform.root.BroadcastMessage("ScrollPositionReset");
		transform.root.BroadcastMessage("RemainCardCountCheck");

		SellPopup.SetActive(false);
	}
}
