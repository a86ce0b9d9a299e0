/*
 * When a close tween ends, broadcasts a request for hero list data.
 */
using UnityEngine;

public class EvolveResultPopupCloseReceiver : MonoBehaviour {

	private void CloseTweenEnd()
	{	
		transform.root.BroadcastMessage(MessageID.HeroManagement.RequestHeroListData.ToString());
	}
}
