/*
 * Sell confirmation popup: it stores the cards to sell and phrases the prompt by their count. OK
 * broadcasts the sell request with that list, closes the popup and force-closes the detail view.
 */
using UnityEngine;
using System.Collections.Generic;

public class MonsterSellPopup : MonoBehaviour
{
	public UILabel AlertMessage;

	private int cardCount;
	private List<string> sellList = new List<string> ();	
		
	public void TotalPriceIs (int gold)
	{
		// A count never set reads as one, giving the singular prompt; with 3 cards and 150 gold
		// the prompt reads "Sell Pets for [150] Gold?".
		if (cardCount == 0) 
		{ cardCount = 1; }
		
		if (cardCount > 1)
		{ AlertMessage.text = "Sell Pets for [" + gold + "] Gold?"; }
		else
		{ AlertMessage.text = "Sell Pet for [" + gold + "] Gold?"; }
	}
	
	private void SellListIs_popup (List<string> list)
	{
		sellList = list;
	}
	
	public void SellListCountIs (List<string> list)
	{
		sellList = list;
		cardCount = sellList.Count;
	}
	
	public void Touched_OK ()
	{
		Singleton<SoundManager>.Instance.PlayUIFX (SoundManager.FX.FX_Button_Button_01);
		
		transform.root.BroadcastMessage (MessageID.MonsterCardManagementMsg.RequestCardsSell.ToString (), sellList);
		this.gameObject.SendMessage ("ClosePopup");
		transform.root.BroadcastMessage ("DetailViewForceClose");
	}
}
