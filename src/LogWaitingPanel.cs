/*
 * Shows a loading panel while logs load and hides it on Start and on EndLogLoading.
 */
using UnityEngine;

public class LogWaitingPanel : MonoBehaviour
{
	public GameObject Panel;

	void Start()
	{
		Panel.SetActive(false);
	}

	/// <summary>
	/// Private methods like this one are reached by name through Unity messages.
	/// </summary>
	void StartLogLoading()
	{
		Panel.SetActive(true);
	}

	void EndLogLoading()
	{
		Panel.SetActive(false);
	}
}
