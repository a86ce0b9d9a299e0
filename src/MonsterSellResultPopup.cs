/*
 * Shows the earned gold; OK closes its own popup and broadcasts CloseDetailView.
 */
using UnityEngine;

public class MonsterSellResultPopup : MonoBehaviour
{
	public UILabel earnedGoldMessage;
	
	public void EarnedGoldIs (int gold)
	{
		earnedGoldMessage.text = "You got [" + gold + "] Gold.";
	}
	
	public void Touched_Ok_ResultPopup ()
	{
		Singleton<SoundManager>.Instance.PlayUIFX (SoundManager.FX.FX_Button_Button_01);
		
		this.SendMessage ("ClosePopup");
		transform.root.BroadcastMessage ("CloseDetailView");
	}
}
