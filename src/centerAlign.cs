/*
 * Centres the target inside the scene object named Grid using its UICenterOnChild, looking Grid up
 * again on every call.
 */
using UnityEngine;

public class centerAlign : MonoBehaviour {

	public GameObject target;	//가운데로 맞출 타겟
	private GameObject Grid;	//Grid
	
	public void AlighTexture()
	{
		Grid = GameObject.Find ("Grid");
		Grid.GetComponent<UICenterOnChild>().CenterOn(target.transform);
	}
}
