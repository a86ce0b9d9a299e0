// Stand-in for uGUI (UnityEngine.UI.Graphic): the base of drawn uGUI elements, each on a RectTransform; their color.
namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : MonoBehaviour
	{
		public Color color { get; set; } = Color.white;
	}
}
