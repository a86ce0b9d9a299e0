/*
 * Owns the candidate list, hands it to each row through SetDatas, and polls the rows'
 * PositionChecker every 0.1 seconds so they recycle while scrolling. maxLengthObj is placed at the
 * last entry's y to set the scroll range. On disable it tells the list receiver, resets the scroll
 * view to the top and unloads unused assets.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScoutScrollViewManager : MonoBehaviour {
	
	public List<ScoutCard> Data;
	public ScoutCandidateCard[] RoasterCards;
	private float cardToCardDistance = -167f;
    
	void Start(){
		InvokeRepeating("CheckCardListPosition", 0 , 0.1f);
	}
	
	void CheckCardListPosition(){
		for(int i = 0 ; RoasterCards.Length > i ; i++ ){
			RoasterCards[i].PositionChecker();
		}
	}
	
	public GameObject CardScrollViewObj;
	public GameObject maxLengthObj;
	
	void OnDisable(){
		// ScoutCardListDataReceiver answers this message with its back-button path.
		transform.root.BroadcastMessage("ClosedHeroRosterPopup");
		CardScrollViewObj.transform.localPosition = new Vector3(CardScrollViewObj.transform.localPosition.x,164.52f,CardScrollViewObj.transform.localPosition.z);
		// Moving the panel to 164.52 and setting the clip offset to -164.52 together restore the
		// starting view.
		CardScrollViewObj.GetComponent<UIPanel>().clipOffset = new Vector2(0,-164.52f);
	
		Resources.UnloadUnusedAssets();
	}
	
	public void ScoutCardListDataIs(List<ScoutCard> data){
		Data = data;
		for(int i = 0 ; i < RoasterCards.Length ; i++){
			RoasterCards[i].GetComponent<ScoutCandidateCard>().SetDatas(gameObject);
		}
		// For 25 cards, y = 24 * -167 = -4008.
		maxLengthObj.transform.localPosition = new Vector3(-14,(data.Count -1) * cardToCardDistance,0);
	}
	
	public void Touched_BackButton(){
		gameObject.GetComponent<PopupEnableTween>().ClosePopup();	
	}
	
	public class ScoutCardWithGameobject : ScoutCard{
		public GameObject cardObject;
	}
}
