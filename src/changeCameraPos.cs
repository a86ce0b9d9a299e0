/*
 * Moves this camera and changes its normalized viewport between two fixed layouts: a narrower
 * right-side view when the reward panel is open and a wider view when it is closed.
 */
using UnityEngine;

public class changeCameraPos : MonoBehaviour {

	public void changePosRewardOpened () {
		Debug.Log("camera pos changed");
		gameObject.transform.localPosition = new Vector3(428, 0, 0);
		gameObject.GetComponent<Camera>().rect = new Rect(0.71f,0f,0.247f,1f);
	}
	
	public void changePosRewardClosed () {
		gameObject.transform.localPosition = new Vector3(242, 0, 0);
		gameObject.GetComponent<Camera>().rect = new Rect(0.515f,0f,0.345f,1f);
	}
}
