/*
 * Every 3 seconds, moves the object right by twice changeXpos once its x has fallen below
 * resetXpos.
 */
using System.Collections;
using UnityEngine;

public class SetGroundPosition : MonoBehaviour
{
	private void Start()
	{
		base.StartCoroutine("setPos");
	}

	private IEnumerator setPos()
	{
		for (;;)
		{
			yield return new WaitForSeconds(3f);
			if (this.transform.localPosition.x < this.resetXpos)
			{
				// y is forced to 0 at each reset; for example, with resetXpos −2000 and changeXpos
				// 1000, x −2010 becomes −10.
				this.transform.localPosition = new Vector3(this.transform.localPosition.x + this.changeXpos * 2f, 0f, this.transform.localPosition.z);
			}
		}
	}

	public float resetXpos;

	public float changeXpos;
}
