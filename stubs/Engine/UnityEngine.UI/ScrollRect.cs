// Stand-in for uGUI (UnityEngine.UI.ScrollRect): a scrolled area; its content and vertical scroll
// position (1 the top, 0 the bottom).
namespace UnityEngine.UI
{
	public class ScrollRect : MonoBehaviour
	{
		public RectTransform content;

		public float verticalNormalizedPosition { get; set; } = 1f;
	}
}
