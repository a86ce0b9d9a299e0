/*
 * Holds the selected monster's data and opens the detail view scene for it. SetMonsterDetailData
 * hides the card list and loads MonsterDetailView additively. GetMonsterDetailData answers the
 * view's request by broadcasting the stored data back as MonsterDetailInformationIs.
 * RefreshMonsterDetailData replaces the data and pushes it again.
 */
using UnityEngine;

public class MonsterDetailViewReceiver : MonoBehaviour 
{

	public GameObject MonsterCardListPanel;

	public GameObject MonsterDetailViewPanel;
	MonsterDetailInformation Data;

	GameObject detailViewPanel;
		

	public void SetMonsterDetailData( MonsterDetailInformation data )	
	{
		Data = data;
		if(MonsterCardListPanel.activeInHierarchy == true)
			MonsterCardListPanel.SetActive(false);
		Application.LoadLevelAdditive("MonsterDetailView");
		// Application.LoadLevelAdditive finishes only at the end of the frame, so this lookup can
		// return null.
		detailViewPanel = GameObject.Find("MonsterDetailView");
	}
	
	void RefreshMonsterDetailData( MonsterDetailInformation data )
	{
		Data = data;
		GetMonsterDetailData();
	}

	
	/// <summary>
	/// Called by name from the detail view's Start broadcast; it replies to the whole hierarchy
	/// under this root.
	/// </summary>
	void GetMonsterDetailData()
	{
		transform.root.BroadcastMessage( "MonsterDetailInformationIs", Data );
	}

	public void Touched_SellResultOk()
	{
		// The detail view may not have been found when it was opened, so look it up again here.
		if(detailViewPanel == null)
			detailViewPanel = GameObject.Find("MonsterDetailView");
		if(detailViewPanel != null && detailViewPanel.activeInHierarchy == true)
		detailViewPanel.SetActive(false);
	}
}
