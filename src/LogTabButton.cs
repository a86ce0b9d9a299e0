/*
 * A log tab that switches between its On and Off visuals.
 */
using UnityEngine;
using Util;

public class LogTabButton : MonoBehaviour
{
	public GameObject		On;
	public GameObject		Off;

	public LogUIType		Tab;

	/// <summary>
	/// Every tab receives this broadcast. Only the tab whose Tab matches lights up and goes on to
	/// broadcast SetMessageBox.
	/// </summary>
	public void OnLogTab(LogUIType tab)
	{
		if(Tab == tab)
		{
			On.SetActive(true);
			Off.SetActive(false);

			Transform root = transform.root;
			root.BroadcastMessage(MessageID.LogMsg.SetMessageBox.ToString(), Tab);
		}
		else
		{
			On.SetActive(false);
			Off.SetActive(true);
		}
	}

	/// <summary>
	/// Only the tab whose GameObject name matches the clicked object starts the OnLogTab broadcast,
	/// which then reaches all tabs.
	/// </summary>
	public void ClickTab(GameObject tab)
	{
		if (name == tab.name)
		{	
			transform.root.BroadcastMessage(MessageID.LogMsg.OnLogTab.ToString(), Tab);
		}
	}
}
