/*
 * Logs the object's world x and y position every frame.
 */
using UnityEngine;

public class worldPositionChecker : MonoBehaviour
{
	void Update ()
    {
        Debug.Log("world position is " +    this.transform.position.x + ", " + this.transform.position.y);
	}
}
