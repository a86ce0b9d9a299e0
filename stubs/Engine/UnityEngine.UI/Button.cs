// Stand-in for uGUI (UnityEngine.UI.Button): a clickable element. Nothing is wired to a button in
// the inspector here, so a click only reaches the overrides of OnPointerClick.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Button : MonoBehaviour
	{
		public virtual void OnPointerClick(PointerEventData eventData)
		{
		}
	}
}
