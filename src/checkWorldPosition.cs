/*
 * Logs this object's world position to the console on every frame.
 */
using UnityEngine;

public class checkWorldPosition : MonoBehaviour 
{
	void Update () {
        
		Debug.Log("guild 1's world position is " + transform.position);
	}
}
