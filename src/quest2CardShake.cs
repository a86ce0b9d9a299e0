/*
 * Start sets a looping Spine "on" animation on track 0. Every 4 seconds shakeCart picks 0 or 1
 * and, on 1, queues a single non-looping "on".
 */
using System;
using System.Collections;
using UnityEngine;

public class quest2CardShake : MonoBehaviour
{
	private void Start()
	{
		base.GetComponent<SkeletonAnimation>().state.AddAnimation(0, "on", true, 0f);
	}

	private IEnumerator shakeCart()
{
	for (;;)
	{
		// Range(0, 2) returns 0 or 1, so each tick has an even chance of queuing the animation.
		int motion = UnityEngine.Random.Range(0, 2);
		Debug.Log(motion);
		switch (motion)
		{
		case 0:
			break;
		case 1:
			base.GetComponent<SkeletonAnimation>().state.AddAnimation(0, "on", false, 0f);
			break;
		}
		yield return new WaitForSeconds(4f);
	}
}
}
