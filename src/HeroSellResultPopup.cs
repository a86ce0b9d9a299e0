using UnityEngine;

/// <summary>
/// Shows the gold earned from a sale; OK resets sell mode scene-wide and closes the popup.
/// </summary>
public class HeroSellResultPopup : MonoBehaviour {

	public UILabel earnedGoldMessage;

	public void EarnedGoldIs(int gold){

		earnedGoldMessage.text = "Cards sold for [" + gold + "]" + ".";
	}

	public void Touched_OK(){

		// ResetState reaches SellFunction_heroList, which leaves sell mode.
		this.transform.root.BroadcastMessage ("ResetState");
		this.gameObject.SendMessage ("ClosePopup");
	}

}
