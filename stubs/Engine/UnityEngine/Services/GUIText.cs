// Stand-in for UnityEngine.GUIText: the text it shows.
namespace UnityEngine
{
	public sealed class GUIText : Behaviour
	{
		public string text { get; set; }
	}
}
