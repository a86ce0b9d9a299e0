// Stand-in for uGUI (UnityEngine.UI.InputField): a text field; the text in it.
namespace UnityEngine.UI
{
	public class InputField : MonoBehaviour
	{
		public string text { get; set; } = "";
	}
}
