/*
 * Shows the awake-success text and asks the scene to reload the item data.
 */
using UnityEngine;

public class AwakeResultPopup : MonoBehaviour {

	public UILabel message;

	/// <summary>
	/// Broadcasting RequestItemData makes the item list rebuild after an awakening.
	/// </summary>
	public void awakeSuccess(){
		message.text = "Awake!";
		this.transform.root.BroadcastMessage (MessageID.ItemListSceneMsg.RequestItemData.ToString());
	}
}
