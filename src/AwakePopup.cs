/*
 * Asks the player to confirm awakening one card and, on OK, broadcasts the awake request to the
 * whole scene. The popup is filled by AwakeMessageIs before the OK button is used, and the request
 * carries one string from the list it was given.
 */
using UnityEngine;
using System.Collections.Generic;

public class AwakePopup : MonoBehaviour {

	List<string> Data;
	public UILabel message;

	/// <summary>
	/// Keeps the list so Touched_Ok can use it later; only element 0 is shown, so the list needs at
	/// least one entry here and at least three by the time OK is pressed.
	/// </summary>
	public void AwakeMessageIs(List<string> data){
	
		Data = data;
		message.text = "Would you like to awake " + data[0] +" card?";
	}

	public void Touched_Ok(){

		SoundManager.Instance.PlayUIFX (SoundManager.FX.FX_Button_Button_01);

		// Sends Data[2] to every receiver under the root, then asks this popup object to close
		// itself.
		this.transform.root.BroadcastMessage (MessageID.ItemListSceneMsg.RequestAwakeCard.ToString(),Data[2]);
		this.gameObject.SendMessage ("ClosePopup");
	}
}
