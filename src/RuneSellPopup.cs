/*
 * Builds the sale confirmation text from a price and the rune count; on OK it sends the rune id
 * list for selling and closes itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class RuneSellPopup : MonoBehaviour {
	public UILabel AlertMessage;
	
	private int cardCount;
	private List<string> sellList = new List<string>();
	
	public void TotalPriceIs(int gold){
		// The broadcast runs synchronously: the executioner answers with SellListCountIs, which
		// sets cardCount before the message text is built below.
		transform.root.BroadcastMessage("ReportListCount");
		AlertMessage.text = "Would you like to sell "+cardCount+" runes for "+gold + " gold?";
	}
	
	public void SellListCountIs(List<string> list){
		sellList = list;
		cardCount = sellList.Count;
	}
	
	public void Touched_OK(){
		SoundManager.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		transform.root.BroadcastMessage(MessageID.RuneListManagementMsg.RequestRuneSell.ToString(),sellList);
		gameObject.SendMessage("ClosePopup");
	}
}
