/*
 * A click broadcasts TouchMenuOff from the root, and no receiver is required.
 */
using UnityEngine;

public class MonsterListMenuOff : MonoBehaviour 
{
	private void OnClick()
	{
		transform.root.BroadcastMessage ("TouchMenuOff", SendMessageOptions.DontRequireReceiver);
	}
}
