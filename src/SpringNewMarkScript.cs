/*
 * On enable, broadcasts CheckSpring to the root and shows a spring badge when the
 * SpringNewMarkRemainTimeIs reply has a remaining time below fullRegenTime minus springRegenTime.
 */
using UnityEngine;

public class SpringNewMarkScript : MonoBehaviour {
	public GameObject newMark;
	public int springRegenTime = 14400;
	public int fullRegenTime = 86400;

	void OnEnable() {

		transform.root.BroadcastMessage ("CheckSpring");
	}


	void SpringNewMarkRemainTimeIs(int remainTime){

		// With the defaults, 86400 - 14400 = 72000: a remaining time of 71999 shows the mark and
		// 72000 hides it.
		if(fullRegenTime - springRegenTime > remainTime){
			newMark.SetActive(true);
		}
		else if(true == newMark.activeInHierarchy){
			newMark.SetActive(false);
		}


	}
}
