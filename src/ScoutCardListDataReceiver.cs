/*
 * Switches from the scout panel to the card list panel, which is loaded from Resources on first
 * use and reused after that. It then broadcasts the scout candidates from the root, sorted by
 * grade from highest to lowest. The back button, or a ClosedHeroRosterPopup message, switches
 * back.
 */
using UnityEngine;
using System.Collections.Generic;
 

public class ScoutCardListDataReceiver : MonoBehaviour {
	
	private GameObject ScoutScrollView;
	public GameObject ScoutPanel;

	void OnDisable(){
		
	}
	
	public void SetScoutCardList(List<ScoutCard> data){
		if(ScoutPanel.activeInHierarchy){
			ScoutPanel.SetActive(false);
		}
		if(ScoutScrollView == null){
			ScoutScrollView = Instantiate (Resources.Load<GameObject> ("UI/Prefab/ScoutCardListPanel")) as GameObject;
			ScoutScrollView.transform.parent = transform;
			ScoutScrollView.transform.localScale = Vector3.one;
		}
		else{
			ScoutScrollView.SetActive(true);
		}
		if(ScoutScrollView.activeInHierarchy){
			
			data.Sort(delegate(ScoutCard card1, ScoutCard card2){
				// Negating CompareTo sorts from highest grade to lowest, and List.Sort may reorder
				// cards that share a grade.
				return -1 * card1.grade.CompareTo(card2.grade);
			}); 
			transform.root.BroadcastMessage("ScoutCardListDataIs", data);
			transform.root.BroadcastMessage("moveScardListPos",true);
		}
	}
	
	public void Touched_Backbutton(){
		Singleton<SoundManager>.Instance.PlayUIFX (SoundManager.FX.FX_Button_Button_01);
		if(ScoutScrollView.activeInHierarchy){
			ScoutScrollView.SetActive(false);
		}
		ScoutPanel.SetActive(true);
		transform.root.BroadcastMessage("moveScardListPos",false);
	}
	private void ClosedHeroRosterPopup(){
		Touched_Backbutton();
	}
}
