/*
 * Adds an AudioSource on Awake, set not to play automatically.
 */
using UnityEngine;

public class StageFXPlay : MonoBehaviour
{
	public void Awake()
	{
		gameObject.AddComponent<AudioSource>().playOnAwake = false;
	}
}
