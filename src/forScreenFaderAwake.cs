/*
 * On Awake, activates screenFader unless it is already active in the hierarchy.
 */
using UnityEngine;

public class forScreenFaderAwake : MonoBehaviour
{
	private void Awake()
	{
		if (!this.screenFader.activeInHierarchy)
		{
			this.screenFader.SetActive(true);
		}
	}

	public GameObject screenFader;
}
