/*
 * Confirm popup for selling hero cards. It receives the selected serials and shows the price
 * already stored on sellContainer. OK broadcasts the sell request with those serials and then
 * resets the sell button through sellContainer.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroSellPopup : MonoBehaviour {

	public UILabel AlertMessage;

	List<string> sellList = new List<string>();

	int cardCount; //판매하려는 카드 갯수
	int price;

	public SellFunction_heroList sellContainer;
	public GameObject resultPopup;


	public void OpenSellConfirmPopup(List<string> SellArray){

		// Price is read from sellContainer, so SetCardsPrice must have stored it before this
		// message arrives.
		sellList = SellArray;
		price = sellContainer.Price;
		AlertMessage.text = "Sell cards for [" + price + "]" + " Gold?";


	}

	public void SellListCountIs(List<string> list){

		sellList = list;
		cardCount = sellList.Count;
	
	}

	public void Touched_OK(){

		// BroadcastMessage runs receivers at once, so the sell request is handled before
		// sellContainer clears its state below.
		this.transform.root.BroadcastMessage(MessageID.CardManagementMsg.RequestCardsSell.ToString(),sellList);
		cardCount = 0;
		price = 0;

		sellContainer.Touched_CancelButton();
		
	}
}
