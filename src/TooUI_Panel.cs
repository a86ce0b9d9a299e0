/*
 * Stops StageTime while this panel is enabled and starts it again when the panel is disabled.
 */
using UnityEngine;

public class TooUI_Panel : MonoBehaviour 
{
	private void OnEnable ()
    {
        StageTime.Stop();
	}
	
	private void OnDisable ()
    {
        StageTime.Start();
	}
}
