/*
 * Shows the gold earned from a sale and, on OK, requests the card list again and closes itself.
 */
using UnityEngine;

public class SellResultPopup : MonoBehaviour
{
	public UILabel earnedGoldMessage;

	public void EarnedGoldIs(int gold)
	{
		earnedGoldMessage.text = gold + " has won the gold.";
	}

	public void Touched_OK()
	{
		Singleton<SoundManager>.Instance.PlayUIFX(SoundManager.FX.FX_Button_Button_01);
		
		transform.root.BroadcastMessage(MessageID.CardManagementMsg.RequestCardListInfo.ToString());

		gameObject.SendMessage("ClosePopup");
	}
}
