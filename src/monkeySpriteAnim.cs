/*
 * Moves a UISprite on by one frame every frame, from 101 to 141 and back to 101. Once a second it
 * destroys the object if it is outside the 1280 by 720 area around its parent's origin.
 */
using System;
using System.Collections;
using UnityEngine;

public class monkeySpriteAnim : MonoBehaviour
{
	private void Start()
	{
		base.StartCoroutine("monkey");
		base.StartCoroutine("PositionChecker");
	}

	private IEnumerator monkey()
	{
		for (;;)
		{
			yield return null;
			// spriteName must already be a numeric name when the loop first runs.
			if (Convert.ToInt32(this.GetComponent<UISprite>().spriteName) < 141)
			{
				this.GetComponent<UISprite>().spriteName = (Convert.ToInt32(this.GetComponent<UISprite>().spriteName) + 1).ToString();
			}
			else
			{
				this.GetComponent<UISprite>().spriteName = "101";
			}
		}
	}

	private IEnumerator PositionChecker()
	{
		for (;;)
		{
			yield return new WaitForSeconds(1f);
			if (this.transform.localPosition.x > 640f || this.transform.localPosition.x < -640f || this.transform.localPosition.y > 360f || this.transform.localPosition.y < -360f)
			{
				UnityEngine.Object.Destroy(base.gameObject);
			}
		}
	}
}
