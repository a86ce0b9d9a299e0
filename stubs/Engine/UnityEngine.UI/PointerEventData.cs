// Stand-in for uGUI (UnityEngine.EventSystems.PointerEventData): the pointer event a click hands to a handler.
namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
	}
}
