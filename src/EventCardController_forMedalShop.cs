/*
 * Fills up to two medal-shop hero card slots from a list of card data. Each call destroys the
 * cards it made before, then builds one card per entry and parents it under the matching slot.
 */
using UnityEngine;
using System.Collections.Generic;

public class EventCardController_forMedalShop : MonoBehaviour
{
	public  Transform[] cardPositions;
	public  GameObject cardPrefab;
	
	private List<MedalShopCharacterCard> cardDatas;
	
	public List<MedalShopCharacterCard> CardDatas
	{
		get { return cardDatas; }
		set { cardDatas = value;}
	}
	
	GameObject card1;
	
	GameObject card2;

	/// <summary>
	/// Only counts 1 and 2 build cards. Any other count, including 0, leaves both slots empty. A
	/// null list throws at data.Count.
	/// </summary>
	public void EventCardListDataIs(List<MedalShopCharacterCard> data)
	{
		CardDatas = data;

		if(card1 != null) Destroy(card1);

		if(card2 != null) Destroy(card2);


		switch(data.Count)
		{
		case 2:
			// Each card's OnEnable starts a 0.01 s wait when the card is made, so PrintCardLabel
			// sets its data before the button check reads it.
			card2 = Instantiate(cardPrefab) as GameObject;
			card2.GetComponent<HeroCard_forMedalShop>().PrintCardLabel(CardDatas[1]);
			// Setting transform.parent keeps the world transform, so scale and local position are
			// reset to sit the card exactly on its slot.
			card2.transform.parent = cardPositions[1];
			card2.transform.localScale = Vector3.one;
			card2.transform.localPosition = Vector2.zero;
			// With two entries the second slot is filled first, then control falls through to
			// build the first.
			goto case 1;
		case 1:
			card1 = Instantiate(cardPrefab) as GameObject;
			card1.GetComponent<HeroCard_forMedalShop>().PrintCardLabel(CardDatas[0]);
			card1.transform.parent = cardPositions[0];
			card1.transform.localScale = Vector3.one;
			card1.transform.localPosition = Vector2.zero;
			break;
		}
	}
}
