/*
 * Start launches three independent endless Spine loops: a weighted random breathing idle for the
 * horse carriage, and in, Wag and out cycles for monkeyKing and mon2 with their own timings. Each
 * loop queues non-looping clips on track 0. It changes timeScale to slow down or speed up what is
 * playing.
 */
using System;
using System.Collections;
using UnityEngine;

public class Quest3Manager : MonoBehaviour
{
	private void Start()
	{
		base.StartCoroutine("horseCarriageAnimation");
		base.StartCoroutine("monkeyAnimation");
		base.StartCoroutine("mon2Anim");
	}

	private IEnumerator horseCarriageAnimation()
	{
		for (;;)
		{
			// Six of ten values give Breathing01 (1.33s), two give Breathing02 (1.66s), and one
			// each gives Breathing03 (6.33s) and Breathing04 (4.9s).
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

	private IEnumerator mon2Anim()
	{
		for (;;)
		{
			// One mon2 cycle lasts 18s: 3s at speed 0.1, 5s at 2, 3s after Wag, and 7s after out,
			// still at 2.
			this.mon2.GetComponent<SkeletonAnimation>().state.AddAnimation(0, "in", false, 0f);
			this.mon2.GetComponent<SkeletonAnimation>().timeScale = 0.1f;
			yield return new WaitForSeconds(3f);
			this.mon2.GetComponent<SkeletonAnimation>().timeScale = 2f;
			yield return new WaitForSeconds(5f);
			this.mon2.GetComponent<SkeletonAnimation>().state.AddAnimation(0, "Wag", false, 0f);
			yield return new WaitForSeconds(3f);
			this.mon2.GetComponent<SkeletonAnimation>().state.AddAnimation(0, "out", false, 0f);
			this.mon2.GetComponent<SkeletonAnimation>().timeScale = 2f;
			yield return new WaitForSeconds(7f);
		}
	}

	private IEnumerator monkeyAnimation()
	{
		for (;;)
		{
			// One monkeyKing cycle lasts 29s: 7s at speed 0.1, 5s at 2, 5s after Wag and 12s after
			// out at speed 1, so the two monkeys drift out of step with mon2's 18s cycle.
			this.monkeyKing.GetComponent<SkeletonAnimation>().state.AddAnimation(0, "in", false, 0f);
			this.monkeyKing.GetComponent<SkeletonAnimation>().timeScale = 0.1f;
			yield return new WaitForSeconds(7f);
			this.monkeyKing.GetComponent<SkeletonAnimation>().timeScale = 2f;
			yield return new WaitForSeconds(5f);
			this.monkeyKing.GetComponent<SkeletonAnimation>().state.AddAnimation(0, "Wag", false, 0f);
			yield return new WaitForSeconds(5f);
			this.monkeyKing.GetComponent<SkeletonAnimation>().state.AddAnimation(0, "out", false, 0f);
			this.monkeyKing.GetComponent<SkeletonAnimation>().timeScale = 1f;
			yield return new WaitForSeconds(12f);
		}
	}

	public GameObject horseCarriage;

	public GameObject monkeyKing;

	public GameObject mon2;
}
