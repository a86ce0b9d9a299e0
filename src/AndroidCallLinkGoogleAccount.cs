/*
 * Google link request with no send data; ResponseLinkGoogleAccount sets LoginType and Email from
 * the first two '&'-separated reply fields, then queues it.
 */
using UnityEngine;

public class AndroidCallLinkGoogleAccount : AndroidCallBase
{
	public AndroidCallLinkGoogleAccount()
	{
		Send = new SendData();
		Recv = new RecvData();
		Function = AndroidManager.Funtion.LinkGoogleAccount;
	}

	public SendData Send { get; set; }
	public RecvData Recv { get; set; }

	public class SendData
	{

	}

	public class RecvData
	{
		public string LoginType;
		public string Email;
	}
}
