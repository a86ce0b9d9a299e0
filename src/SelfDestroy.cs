/*
 * Destroys its game object LiveTime seconds after Start runs.
 */
using UnityEngine;

public class SelfDestroy : MonoBehaviour
{
	public float LiveTime;
	
	void Start ()
	{
		Destroy(gameObject, LiveTime);
	}
}
