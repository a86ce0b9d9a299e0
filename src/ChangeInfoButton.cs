/*
 * Advances a label page through 1 to 4, wrapping back to 1, and broadcasts it from the root.
 */
using UnityEngine;

public class ChangeInfoButton : MonoBehaviour 
{
	private int CurrentLabel = 1;

	public void ChangeCardLabel()
	{
		CurrentLabel++;
		if(CurrentLabel > 4)
		{
			CurrentLabel = 1;
		}
		transform.root.BroadcastMessage("ChangeLabel",CurrentLabel, SendMessageOptions.DontRequireReceiver);
	}
}
