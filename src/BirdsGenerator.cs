/*
 * Spawns one of four bird prefabs at random intervals for as long as this object lives. Start runs
 * a coroutine that loops forever: it waits, picks a prefab at random, places a copy as a child at
 * this object's origin, then holds for five more seconds before the next wait.
 */
using UnityEngine;
using System.Collections;
public class BirdsGenerator : MonoBehaviour {

	public GameObject bird;
	public GameObject bird2;
	public GameObject bird3;
	public GameObject bird4;

	// Use this for initialization
	void Start () {
		StartCoroutine("BirdSpawn");
	}

	IEnumerator BirdSpawn()
	{
		while(true)
		{
			// The int overload of Random.Range excludes its maximum, so the wait is a whole number
			// of seconds from 3 to 8, and a full cycle takes 8 to 13 seconds.
			yield return new WaitForSeconds(Random.Range(3, 9));
			// Range(0, 4) yields 0 to 3, one case per prefab field.
			int seed = Random.Range(0, 4);
			switch(seed)
			{
				case 0:
				GameObject tempObj = Instantiate(bird) as GameObject;
				tempObj.transform.parent = gameObject.transform;
				tempObj.transform.localPosition = Vector3.zero;
				yield return new WaitForSeconds(5f);
				break;
				case 1:
				GameObject tempObj2 = Instantiate(bird2) as GameObject;
				tempObj2.transform.parent = gameObject.transform;
				tempObj2.transform.localPosition = Vector3.zero;
				yield return new WaitForSeconds(5f);
				break;
				case 2:
				GameObject tempObj3 = Instantiate(bird3) as GameObject;
				tempObj3.transform.parent = gameObject.transform;
				tempObj3.transform.localPosition = Vector3.zero;
				yield return new WaitForSeconds(5f);
				break;
				case 3:
				GameObject tempObj4 = Instantiate(bird4) as GameObject;
				tempObj4.transform.parent = gameObject.transform;
				tempObj4.transform.localPosition = Vector3.zero;
				yield return new WaitForSeconds(5f);
				break;
			}
		}
	}
}
