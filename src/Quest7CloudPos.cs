/*
 * Scrolls this object left at 7 units per second. Every 20 seconds it moves the object right by
 * 3815 once it has passed x −4000.
 */
using System.Collections;
using UnityEngine;

public class Quest7CloudPos : MonoBehaviour
{
	private void Start()
	{
		base.StartCoroutine(this.PositionChange());
		base.StartCoroutine(this.infinityScroll());
	}

	private IEnumerator PositionChange()
	{
		for (;;)
		{
			yield return null;
			// Multiplying by deltaTime keeps the speed the same at any frame rate.
			base.gameObject.transform.localPosition = new Vector3(base.gameObject.transform.localPosition.x - Time.deltaTime * 7f, base.gameObject.transform.localPosition.y, base.gameObject.transform.localPosition.z);
		}
	}

	private IEnumerator infinityScroll()
	{
		for (;;)
		{
			yield return new WaitForSeconds(20f);
			// For example, x −4010 becomes −195; since the object moves only 140 units in 20s, it
			// can be up to that far past −4000 when it wraps.
			if (this.transform.localPosition.x < -4000f)
			{
				base.gameObject.transform.localPosition = new Vector3(base.gameObject.transform.localPosition.x + 3815f, base.gameObject.transform.localPosition.y, base.gameObject.transform.localPosition.z);
			}
		}
	}
}
