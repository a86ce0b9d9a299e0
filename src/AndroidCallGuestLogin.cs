/*
 * Guest-login request with no send data. ResponseGuestLogin splits the native reply on '&', fills
 * RecvData in order from fields 0 to 11, then queues the request for its delegate.
 */
using UnityEngine;

public class AndroidCallGuestLogin : AndroidCallBase
{
	public AndroidCallGuestLogin()
	{
		Send = new SendData();
		Recv = new RecvData();
		Function = AndroidManager.Funtion.JALVEDORGuestLogin;
	}

	public SendData Send { get; set; }
	public RecvData Recv { get; set; }

	public class SendData
	{

	}
	
	public class RecvData
	{
		public string AccessKey;
		public string JalvedorId;
		public bool Bind;
		public string LoginType;
		public string Email;
		/// <summary>
		/// No reply field maps to UTC, and ResponseGuestLogin leaves it unset.
		/// </summary>
		public string UTC;
		public string Language;
		public string DeviceType;
		public string OSVersion;
		public string ForumURL;
		public string GameId;
		public string AndroidId;
		public string SendATicketURL;
	}
}
