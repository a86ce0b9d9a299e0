/*
 * On call, sets this object's UIScrollBar to 0, and does nothing if there is none.
 */
using UnityEngine;

public class ScrollBarPositionReset : MonoBehaviour
{
	public void ScrollPositionReset()
	{
		UIScrollBar scrBarObj = this.GetComponent<UIScrollBar>();
		if (scrBarObj == null)
			return;

		scrBarObj.value = 0;
	}
}
