/*
 * Shakes this object's position with iTween, by 0.007 units on x and y, once a second in the
 * endless shakeCart loop.
 */
using System.Collections;
using UnityEngine;

public class Quest2ShakeCart : MonoBehaviour
{
	private void Start()
	{
	}

	private IEnumerator shakeCart()
	{
		for (;;)
		{
			Hashtable hash = new Hashtable();
			hash.Add("amount", new Vector3(0.007f, 0.007f, 0f));
			hash.Add("time", 50);
			iTween.ShakePosition(base.gameObject, hash);
			yield return new WaitForSeconds(1f);
		}
	}

	public GameObject cart;
}
