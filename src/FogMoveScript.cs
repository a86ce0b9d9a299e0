/*
 * Moves the object left by a fixed local step every frame and wraps it back so it scrolls
 * endlessly.
 */
using UnityEngine;

public class FogMoveScript : MonoBehaviour {

	public float pixelPerSecond;
	// Update is called once per frame
	void Update () 
	{
		transform.localPosition = new Vector3(transform.localPosition.x - pixelPerSecond, transform.localPosition.y, transform.localPosition.z);
		// Past -1500 the object jumps 3000 to the right, so it cycles over a 3000-unit span; the
		// step is applied per frame, not scaled by frame time.
		if(transform.localPosition.x < -1500)
		{
			transform.localPosition = new Vector3(transform.localPosition.x + 3000, transform.localPosition.y, transform.localPosition.z);
		}
	}
}
