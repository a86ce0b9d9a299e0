/*
 * Replaces the scout menu with a new animation panel under the UI root and passes it the scout
 * result.
 */
using UnityEngine;

public class ScoutAnimReceiver : MonoBehaviour {
	
	public GameObject AnimPanelPrefab;
	public GameObject ScoutMenuPanel;
	
	public GameObject UIRoot;
	
	void SetSelectedCardList(scoutResultData data){
		if(ScoutMenuPanel.activeInHierarchy){
			ScoutMenuPanel.SetActive(false);
		}
		GameObject _AnimPanelPrefab = GameObject.Instantiate(AnimPanelPrefab) as GameObject;
		_AnimPanelPrefab.transform.parent = UIRoot.transform;
		// Changing the parent keeps the world scale, so the local scale is reset to one.
		_AnimPanelPrefab.transform.localScale = Vector3.one;
		
		
		if(_AnimPanelPrefab.activeInHierarchy){
			_AnimPanelPrefab.SendMessage("SelectedAnimationListIs",data);
		}
	
	}
}
