// Stand-in for uGUI (UnityEngine.UI.Graphic): the base of drawn uGUI elements; their color.
namespace UnityEngine.UI
{
	public abstract class Graphic : MonoBehaviour
	{
		public Color color { get; set; } = Color.white;
	}
}
