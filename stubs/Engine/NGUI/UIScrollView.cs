// Stand-in for NGUI (UIScrollView): a scrolled panel; the way it may move and its vertical bar.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public enum Movement
	{
		Horizontal,
		Vertical,
		Unrestricted,
	}

	public Movement movement = Movement.Horizontal;
	public UIProgressBar verticalScrollBar;
}
