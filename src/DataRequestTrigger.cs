/*
 * Sends card list and rune equip page requests as broadcasts from the scene root, so any receiver
 * in that hierarchy may answer and none is required.
 */
using UnityEngine;

public class DataRequestTrigger : MonoBehaviour 
{
	public void RequestCardListData()
	{
		transform.root.BroadcastMessage(MessageID.CardManagementMsg.RequestCardListInfo.ToString(), SendMessageOptions.DontRequireReceiver);
	}

	public void RequestRuneEquipPageData(string id)
	{
		transform.root.BroadcastMessage(MessageID.CardManagementMsg.RequestRuneEquipPage.ToString(), id, SendMessageOptions.DontRequireReceiver);
	}
 }
