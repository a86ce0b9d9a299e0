/*
 * Gives a Spine horse carriage a random idle. Each pass of the loop picks one of four breathing
 * animations with weights 6, 2, 1 and 1 out of 10, then waits that animation's fixed time. A
 * separate monkeyKing loop cycles Down, Wag and up at changing speeds.
 */
using System;
using System.Collections;
using UnityEngine;

public class Quest7Manager : MonoBehaviour
{
	private void Start()
	{
		base.StartCoroutine("horseCarriageAnimation");
	}

	private IEnumerator horseCarriageAnimation()
	{
		for (;;)
		{
			// Range(0, 10) returns 0 to 9; for example, 8 queues Breathing03 and waits 6.33s
			// before the next pick.
			switch (UnityEngine.Random.Range(0, 10))
			{
			case 0:
			case 1:
			case 2:
			case 3:
			case 4:
			case 5:
				this.horseCarriage.GetComponent<SkeletonAnimation>().state.AddAnimation(0, "Breathing01", false, 0f);
				yield return new WaitForSeconds(1.33f);
				break;
			case 6:
			case 7:
				this.horseCarriage.GetComponent<SkeletonAnimation>().state.AddAnimation(0, "Breathing02", false, 0f);
				yield return new WaitForSeconds(1.66f);
				break;
			case 8:
				this.horseCarriage.GetComponent<SkeletonAnimation>().state.AddAnimation(0, "Breathing03", false, 0f);
				yield return new WaitForSeconds(6.33f);
				break;
			case 9:
				this.horseCarriage.GetComponent<SkeletonAnimation>().state.AddAnimation(0, "Breathing04", false, 0f);
				yield return new WaitForSeconds(4.9f);
				break;
			}
		}
	}

	private IEnumerator monkeyAnimation()
	{
		for (;;)
		{
			this.monkeyKing.GetComponent<SkeletonAnimation>().state.AddAnimation(0, "Down", false, 0f);
			// Down plays at a tenth of normal speed for 5s, then at 3 times for 5s; after up the
			// speed stays at 2 until the next cycle sets 0.1 again.
			this.monkeyKing.GetComponent<SkeletonAnimation>().timeScale = 0.1f;
			yield return new WaitForSeconds(5f);
			this.monkeyKing.GetComponent<SkeletonAnimation>().timeScale = 3f;
			yield return new WaitForSeconds(5f);
			this.monkeyKing.GetComponent<SkeletonAnimation>().state.AddAnimation(0, "Wag", false, 0f);
			yield return new WaitForSeconds(3f);
			this.monkeyKing.GetComponent<SkeletonAnimation>().state.AddAnimation(0, "up", false, 0f);
			this.monkeyKing.GetComponent<SkeletonAnimation>().timeScale = 2f;
			yield return new WaitForSeconds(7f);
		}
	}

	public GameObject horseCarriage;

	public GameObject monkeyKing;
}
