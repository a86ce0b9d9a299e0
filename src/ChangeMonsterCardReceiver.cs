/*
 * Stores the candidate monster data, loads the equip scene additively, and sends the data to
 * whichever object asks.
 */
using UnityEngine;

public class ChangeMonsterCardReceiver : MonoBehaviour {

	private CandidateMonster Data;
	
	public void SetCandidateMonster(CandidateMonster data)
	{
		Data = data;

		Application.LoadLevelAdditiveAsync("HeroList_monsterCardEquip");
	}
	
	private void GetCandidateMonsterData(GameObject obj)
	{
		obj.SendMessage("CandidateMonsterListIs",Data);
	}
	
}
