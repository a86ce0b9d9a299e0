/*
 * Spawns grade stars one at a time, 0.1 seconds apart and with a sound each, at the endPos
 * positions inside a container. Even counts shift that container 60 units to the left. Re-enabling
 * the object stops any running sequence and destroys the stars left over.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ScoutGradeStarAnim : MonoBehaviour {
	public GameObject starPosContainer;
	public Transform[] endPos;
	public GameObject starPrefab;
	
	private float oddXPos;
	private float evenXPos;
	private List<GameObject> starObject = new List<GameObject>();
	
	void Awake(){
		oddXPos = starPosContainer.transform.localPosition.x;
		// Both x positions are taken once in Awake from the container's starting place.
		evenXPos = starPosContainer.transform.localPosition.x  - 60;
	}
	void OnEnable(){
		StopAllCoroutines();
		ResetStars();
	}
	
	private void ResetStars(){
		for(int i = 0 ; i < starObject.Count ; i++){
			// Only active stars are destroyed, but the list is cleared either way.
			if(starObject[i].activeInHierarchy){
				Destroy(starObject[i]);			
			}
		}
		starObject.Clear();
	}
	
	public void StartStarAnimation(int starCount){
		if(starCount % 2 == 1){
			starPosContainer.transform.localPosition = new Vector3(oddXPos,starPosContainer.transform.localPosition.y,starPosContainer.transform.localPosition.z);
		}else{
			starPosContainer.transform.localPosition = new Vector3(evenXPos,starPosContainer.transform.localPosition.y,starPosContainer.transform.localPosition.z);
		}
		StartCoroutine("StarsAnim", starCount);
	}
	
	IEnumerator StarsAnim(int count){
		// count must not be larger than endPos.Length.
		for(int i = 0; i < count ; i++){
			GameObject tempStar = Instantiate(starPrefab) as GameObject;
			tempStar.transform.parent = starPosContainer.transform;
			tempStar.transform.localScale = Vector3.one;
			tempStar.transform.localPosition = endPos[i].localPosition;
			starObject.Add(tempStar);
			Singleton<SoundManager>.Instance.PlayUIFX (SoundManager.FX.FX_Scout_star);
			yield return new WaitForSeconds(0.1f);
		}
	}
	
	
}
