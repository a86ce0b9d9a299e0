/*
 * Keeps the evolve data and spawns the evolution popup under UIRoot, registering it through
 * AddPopup. The popup receives the stored data when it asks through GetEvolveData.
 */
using UnityEngine;

public class EvolvePopupDataReceiver : MonoBehaviour {

	//UIRoot
	public GameObject UIRoot;
	
	private EvolveData EData;

	public void SetEvolveData(EvolveData eData)
	{
		EData = eData;
		
		GameObject popUp = Instantiate(Resources.Load<GameObject>("UI/Prefab/EvolutionPopup_hero")) as GameObject;
		popUp.transform.parent = UIRoot.transform;
		popUp.transform.localScale = Vector3.one;
		transform.root.BroadcastMessage("AddPopup",popUp);
	}
	
	private void GetEvolveData(GameObject obj)
	{
		obj.GetComponent<EvolutionManager>().EvolveDataIs(EData);
	}
}
