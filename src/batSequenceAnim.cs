/*
 * Cycles a UISprite through numbered frames. Start picks a random starting frame from 10000 to
 * 10025, and bat moves on one frame every 0.03s.
 */
using System;
using System.Collections;
using UnityEngine;

public class batSequenceAnim : MonoBehaviour
{
	private void Start()
	{
		base.StartCoroutine("bat");
		this.transform.localScale = Vector3.one;
		this.GetComponent<UISprite>().spriteName = (10000 + UnityEngine.Random.Range(0, 26)).ToString();
	}

	private IEnumerator bat()
	{
		for (;;)
		{
			yield return new WaitForSeconds(0.03f);
			// Counts up to 10026 and then wraps to 10001, so frame 10000 can appear only as the
			// random first frame.
			if (Convert.ToInt32(this.GetComponent<UISprite>().spriteName) < 10026)
			{
				this.GetComponent<UISprite>().spriteName = (Convert.ToInt32(this.GetComponent<UISprite>().spriteName) + 1).ToString();
			}
			else
			{
				this.GetComponent<UISprite>().spriteName = "10001";
			}
			this.GetComponent<UISprite>().alpha = 0.9f;
		}
	}

	private IEnumerator PositionChecker()
	{
		for (;;)
		{
			yield return new WaitForSeconds(1f);
			// Destroys the object once it is outside x −680 to 740 or y −460 to 460, checking once
			// a second.
			if (this.transform.localPosition.x > 740f || this.transform.localPosition.x < -680f || this.transform.localPosition.y > 460f || this.transform.localPosition.y < -460f)
			{
				UnityEngine.Object.Destroy(base.gameObject);
			}
		}
	}
}
