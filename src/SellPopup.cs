/*
 * Asks the user to confirm selling a list of cards and then sends that list as a sell request. The
 * list and its count arrive through SellListCountIs, which the ReportListCount broadcast in
 * TotalPriceIs is expected to trigger.
 */
using UnityEngine;
using System.Collections.Generic;

public class SellPopup : MonoBehaviour
{
	public UILabel AlertMessage;
	// 판매할 카드 List
	private int cardCount;
	private List<string> sellList = new List<string>();

	public void TotalPriceIs(int gold)
	{
		// BroadcastMessage runs its receivers before returning, so a reply through SellListCountIs
		// updates cardCount before the text is built.
		transform.root.BroadcastMessage("ReportListCount");
		// For example 3 cards and 1500 gold read "Would you like to sell 3 cards for 1500gold?".
		AlertMessage.text = "Would you like to sell " + cardCount + " cards for " + gold + "gold?";
	}

	// 유저카드 string으로 들어오는 LIST (몇개인지 count함)
	public void SellListCountIs(List<string> list)
	{
		sellList = list;
		cardCount = sellList.Count;
	}


	public void Touched_OK()
	{


		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		
		transform.root.BroadcastMessage(MessageID.CardManagementMsg.RequestCardsSell.ToString(), sellList);

		gameObject.SendMessage("ClosePopup");
	}
}
