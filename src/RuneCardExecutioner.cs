/*
 * Collects the ids of the runes picked for sale and keeps the OK button in step with that list.
 * The button is gray with its collider off while the list is empty, and yellow and clickable
 * otherwise. The list is broadcast to ask for a price, and again when the sell popup asks for its
 * size.
 */
using UnityEngine;
using System.Collections.Generic;

public class RuneCardExecutioner : MonoBehaviour {

	private List<string> TargetIdList = new List<string>();
	
	public Texture OKButtonGray;
	public Texture OKButtonYellow;
	
	public void AddSellArray(string serial){
		TargetIdList.Add(serial);	
		ChangeButtonState();
	}
	
	public void RemoveSellArray(string serial){
		// Add keeps duplicates, and Remove drops only the first matching id.
		if(TargetIdList.Count > 0){
			TargetIdList.Remove(serial);
			ChangeButtonState();
		}
	}
	public void ResetSellCardsArray(){
		TargetIdList.Clear ();
		ChangeButtonState();
	}
	
	public void ExecuteSellOrder(){
		transform.root.BroadcastMessage("RequestRuneCardsPrice",TargetIdList);
		ChangeButtonState();
	}
	public void ReportListCount(){
		transform.root.BroadcastMessage("SellListCountIs",TargetIdList);	
	}
	
	void ChangeButtonState(){
		if (TargetIdList.Count <= 0)
		{
			GetComponent<UITexture>().mainTexture = OKButtonGray;
			GetComponent<BoxCollider>().enabled = false;
		}
		else 
		{
			GetComponent<UITexture>().mainTexture = OKButtonYellow;
			GetComponent<BoxCollider>().enabled = true;	
		}	
	}
}
