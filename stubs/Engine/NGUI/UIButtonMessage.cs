// Stand-in for NGUI (UIButtonMessage): a click sends functionName to the target (itself when none),
// with this button's GameObject as the argument, as the inspector wired it.
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;
	public bool includeChildren;

	void OnClick()
	{
		GameObject to = target != null ? target : gameObject;
		if (string.IsNullOrEmpty(functionName))
		{
			return;
		}
		if (includeChildren)
		{
			to.BroadcastMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			to.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}
}
