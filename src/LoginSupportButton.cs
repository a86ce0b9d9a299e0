/*
 * Opens the ticket page from the login screen, but only when JALVEDORSignedKey is non-empty.
 */
using UnityEngine;

public class LoginSupportButton : MonoBehaviour 
{
	public void ClickSupport()
	{
		if(false == string.IsNullOrEmpty(PlayerSettingManager.Instance.JALVEDORSignedKey))
		{
			Application.OpenURL(PlayerSettingManager.Instance.WebAddress_SendATicket);
		}
	}
}
