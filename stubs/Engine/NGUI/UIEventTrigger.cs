// Stand-in for NGUI (UIEventTrigger): the inspector's event lists of a collider; a touch (OnClick) runs onClick.
using System.Collections.Generic;
using UnityEngine;

public class UIEventTrigger : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick()
	{
		foreach (EventDelegate d in new List<EventDelegate>(onClick))
		{
			d.Execute();
		}
	}
}
