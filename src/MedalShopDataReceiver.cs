/*
 * Asks the scene for the shop item list on start, then passes incoming data on: the lists are
 * rebroadcast from the root and the remaining time goes to the timer.
 */
using UnityEngine;
using System.Collections.Generic;

public class MedalShopDataReceiver : MonoBehaviour {
	public MedalShopLimitedTimer timer;
	
	void Start () {
		transform.root.BroadcastMessage(MessageID.MedalShopSceneMsg.RequestShopItemList.ToString());
	}

	void SetEventCardList( List<MedalShopCharacterCard> data) {
		transform.root.BroadcastMessage("EventCardListDataIs", data);
	}

	void SetShopItemList( MedalShopData data ) {
		transform.root.BroadcastMessage("MedalShopRightDataIs", data);
	}

	void SetRemainTime( int remainTime ) {
		timer.SetTime (remainTime);
	}
}
