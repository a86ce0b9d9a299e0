// Stand-in for Stan's Assets Android Native (AndroidNotificationManager): local notifications are recorded by id, not posted to a device.
using System.Collections.Generic;
using UnityEngine;

public class AndroidNotificationManager : SA_Singleton<AndroidNotificationManager>
{
	public readonly Dictionary<int, string> scheduled = new Dictionary<int, string>();
	int lastId;

	public int ScheduleLocalNotification(string title, string message, int seconds)
	{
		lastId++;
		scheduled[lastId] = title + ": " + message + " in " + seconds + " s";
		Debug.Log("AndroidNotificationManager: #" + lastId + " " + scheduled[lastId]);
		return lastId;
	}

	public void CancelAllLocalNotifications()
	{
		scheduled.Clear();
	}
}
