/*
 * Hides the monster card list panel on start and broadcasts a request for list data. When data
 * arrives it shows the panel and forwards the data to its MonsterCardManagement component.
 */
using UnityEngine;

public class MonsterListDataReceiver : MonoBehaviour
{
	public GameObject MonsterCardListPanel;

	private MonsterCardListData Data;

	public void SetMonsterListData (MonsterCardListData MData)
	{
		Data = MData;

		// Null data is stored, but the panel is left as it is.
		if (MData != null)
		{
			MonsterCardListPanel.SetActive (true);
			MonsterCardListPanel.GetComponent<MonsterCardManagement> ().MonsterCardListDataIs (Data);
		}
	}
	
	private void Start ()
	{
		if (MonsterCardListPanel.activeInHierarchy) 
		{ MonsterCardListPanel.SetActive (false); }
		
		transform.root.BroadcastMessage (MessageID.MonsterCardManagementMsg.RequestMonsterListData.ToString (), SendMessageOptions.DontRequireReceiver);
	}
	
	public void CloseMonsterCardListPanel ()
	{
		Singleton<SoundManager>.Instance.PlayUIFX (SoundManager.FX.FX_Button_Button_01);
		MonsterCardListPanel.SetActive (false);
	}
}
