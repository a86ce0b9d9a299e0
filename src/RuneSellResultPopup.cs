/*
 * Writes the gold earned from a rune sale into the result label.
 */
using UnityEngine;

public class RuneSellResultPopup : MonoBehaviour {
	public UILabel earnedGoldMessage;
	
	public void EarnedGoldIs(int gold){
		earnedGoldMessage.text = gold + " has won the gold.";
	}
}
