/*
 * Returns from the rune change panel: sends RequestDetailViewInfo with the stored card id to
 * everything under the scene root, then hides the panel.
 */
using UnityEngine;
using UI;

public class BackButton_RuneChangePage : MonoBehaviour {

	public GameObject RuneChangePanel;
	public GameObject DetailViewPanel;
	private string _cardUniqueId;
	
	public void BackToTheDetailView(){
		transform.root.BroadcastMessage("RequestDetailViewInfo", _cardUniqueId);
		if(RuneChangePanel.activeInHierarchy){
			RuneChangePanel.SetActive(false);
		}
	}
	
	public void SetThisCardsUniqueId(string id){
		_cardUniqueId = id;
	}
}
