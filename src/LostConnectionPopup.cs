/*
 * Freezes game time while the lost-connection popup is up.
 */
using UnityEngine;

public class LostConnectionPopup : MonoBehaviour
{
	void Start () 
	{
		Time.timeScale = 0;
	}
	
	public void Reconnection()
	{
		Time.timeScale = 1;
		// timeScale carries over between scenes, so it is reset to 1 before Login loads.
		Application.LoadLevel("Login");
	}
}
