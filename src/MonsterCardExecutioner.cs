/*
 * Keeps the ids of the cards picked for selling and turns the sell button on only while at least
 * one is picked. Selling and count queries broadcast the list itself from the root.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Monster card executioner.
/// 
/// Attached Object: UIRoot/ExecuteSell   
/// </summary>
public class MonsterCardExecutioner : MonoBehaviour {
	public UITexture OkLabel;
	public Texture OkbuttonGray; // texture off and not clickable
	public Texture okbutton; // okbutton 
	List<string> TargetIdList = new List<string>();//  <- add / remove by card monsterUniqueId
	
	public void AddSellArray( string id ) {
		// Duplicates are not checked, and List.Remove drops only the first match, so an id added
		// twice needs two removals.
		TargetIdList.Add (id);
		ChangeButtonState ();
	}

	public void RemoveSellArray( string id ) {
		if (TargetIdList.Count > 0) {
			TargetIdList.Remove (id);
			ChangeButtonState ();
		}
	}

	public void ResetSellCardsArray() {
		TargetIdList.Clear ();
		ChangeButtonState ();
	}

	public void ExecuteSellOrder() {
		// The list is not cleared here, so it stays as picked after the request.
		transform.root.BroadcastMessage ("RequestMonsterCardsPrice", TargetIdList);
		ChangeButtonState ();
	}

	public void ReportListCount() {
		transform.root.BroadcastMessage ("SellListCountIs", TargetIdList);
	}

	void ChangeButtonState() {
        Debug.Log("Sell order list count are " + TargetIdList.Count);
		if( TargetIdList.Count <= 0 ) {
			GetComponent<UITexture> ().mainTexture = OkbuttonGray;
			GetComponent<BoxCollider> ().enabled = false;
		} else {
			GetComponent<UITexture> ().mainTexture = okbutton;
			GetComponent<BoxCollider> ().enabled = true;
		}
	}
}
