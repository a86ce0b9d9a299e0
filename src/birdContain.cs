/*
 * Resets its scale on Start, and destroys its own GameObject together with all its children when
 * DestroyBirds is called.
 */
using System;
using UnityEngine;

public class birdContain : MonoBehaviour
{
	private void Start()
	{
		this.transform.localScale = Vector3.one;
	}

	public void DestroyBirds()
	{
		Debug.Log("birds destroyed");
		UnityEngine.Object.Destroy(base.gameObject);
	}
}
