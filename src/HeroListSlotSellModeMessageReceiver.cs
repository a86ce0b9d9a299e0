/*
 * Turns this object's BoxCollider off during sell mode and back on after it.
 */
using UnityEngine;

public class HeroListSlotSellModeMessageReceiver : MonoBehaviour {
	
	
	void SellModeOn()
	{
		GetComponent<BoxCollider>().enabled = false;
	}
	
	void SellModeOff()
	{
		GetComponent<BoxCollider>().enabled = true;
	}
}
