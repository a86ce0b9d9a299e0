/*
 * Each time the object is enabled, sets its UIScrollBar, if any, to 0.
 */
using UnityEngine;

public class OnDisableScrollBarReset : MonoBehaviour
{
	void OnEnable()
	{
		UIScrollBar scrBarObj = GetComponent<UIScrollBar>();
		if(scrBarObj != null)
			scrBarObj.value = 0;
	}
}
