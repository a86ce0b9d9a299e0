/*
 * Exposes a Waiting GameObject field alongside two profile-loading message handlers.
 */
using UnityEngine;

public class PlayerProfileWaiting : MonoBehaviour 
{
	public GameObject Waiting;

	void StartProfileLoading() {
	}

	void EndProfileLoading() {
	}
}
