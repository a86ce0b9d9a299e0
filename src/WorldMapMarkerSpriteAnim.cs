/*
 * When enabled, hides the previous local board and then loops this UISprite through numerically
 * named frames from "101" to "107", one every 0.2 seconds. After each reset to "101" it pauses for
 * delay seconds. The current sprite name must always parse as an integer.
 */
using UnityEngine;
using System.Collections;

public class WorldMapMarkerSpriteAnim : MonoBehaviour {

	public float delay;
	public GameObject PreviousLocalBoard;

	void OnEnable () {
		if(PreviousLocalBoard != null && PreviousLocalBoard.activeInHierarchy)
		{
			PreviousLocalBoard.SetActive(false);
		}
		StartCoroutine(SpriteAnim());
	}

	private IEnumerator SpriteAnim()
	{
		while(true)
		{
			yield return new WaitForSeconds(0.20f);
			// For example, "106" becomes "107", and the next step resets to "101".
			if(System.Convert.ToInt32(GetComponent<UISprite>().spriteName) < 107)
			{
				GetComponent<UISprite>().spriteName = (System.Convert.ToInt32(GetComponent<UISprite>().spriteName)+1).ToString();
			}
			else
			{
				GetComponent<UISprite>().spriteName = "101";
				yield return new WaitForSeconds(delay);
			}
		}
	}
}
