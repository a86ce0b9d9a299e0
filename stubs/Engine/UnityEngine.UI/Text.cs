// Stand-in for uGUI (UnityEngine.UI.Text): a text element.
namespace UnityEngine.UI
{
	public class Text : Graphic
	{
		public string text { get; set; } = "";
	}
}
