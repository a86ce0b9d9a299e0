/*
 * At start, changes this camera's viewport to a fixed rectangle, but only when the screen is
 * exactly 640 pixels high.
 */
using UnityEngine;

public class for960640 : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if(Screen.height == 640) {
			Debug.Log("2nd camera position changed");
			gameObject.GetComponent<Camera>().rect = new Rect(0.516f, 0f, 0.41f, 1f);
		}

	}
}
