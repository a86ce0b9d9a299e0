/*
 * Forwards a close request up the parent chain with SendMessageUpwards.
 */
using UnityEngine;

public class DetailViewClosebutton : MonoBehaviour 
{
	public void CloseDetailView()
	{
		SendMessageUpwards("CloseDetailView");
	}
}
