// Stand-in for uGUI (UnityEngine.UI.ScrollRect): a scrolled area on a RectTransform; its content and vertical scroll
// position (1 the top, 0 the bottom).
namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class ScrollRect : MonoBehaviour
	{
		public RectTransform content;

		public float verticalNormalizedPosition { get; set; } = 1f;
	}
}
