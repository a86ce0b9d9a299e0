/*
 * MonoBehaviour whose only method, Update, is empty.
 */
using UnityEngine;

public class insertComma : MonoBehaviour {

	void Update () {
		
	}
}
