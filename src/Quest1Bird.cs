/*
 * Plays a looping frame animation on a UISprite. Start resets the scale and picks a random
 * starting frame from 10000 to 10029, and bird then moves the frame name on by one every frame.
 */
using System;
using System.Collections;
using UnityEngine;

public class Quest1Bird : MonoBehaviour
{
	private void Start()
	{
		base.StartCoroutine("bird");
		this.transform.localScale = Vector3.one;
		this.GetComponent<UISprite>().spriteName = (10000 + UnityEngine.Random.Range(0, 30)).ToString();
	}

	private IEnumerator bird()
	{
		for (;;)
		{
			yield return null;
			// Sprite names must parse as integers; the frames count up to 10031 and then wrap back
			// to 10000.
			if (Convert.ToInt32(this.GetComponent<UISprite>().spriteName) < 10031)
			{
				this.GetComponent<UISprite>().spriteName = (Convert.ToInt32(this.GetComponent<UISprite>().spriteName) + 1).ToString();
			}
			else
			{
				this.GetComponent<UISprite>().spriteName = "10000";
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

	public AnimationClip animClip;
}
