using UnityEngine;

public class InactiveOnStart : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// This runs once, before the first Update, and the object stays inactive until something
		// reactivates it.
		gameObject.SetActive(false);
	}
}
