/*
 * Switches the effectCam object off or on when effectCamOff or effectCamOn messages arrive.
 */
using UnityEngine;

public class EffectCamOnOff : MonoBehaviour 
{
	public GameObject effectCam;

	private void effectCamOff()
	{
		effectCam.SetActive(false);
	}

	private void effectCamOn()
	{
		effectCam.SetActive(true);
	}
}
