/*
 * Defines three call wrappers over AndroidCallBase. Each constructor creates Send and Recv payload
 * objects and sets Function to its AndroidManager.Funtion value. SendData holds the outgoing
 * fields and RecvData the fields read back. The login and account-switch calls send nothing, while
 * the purchase call sends server, user and product identifiers and receives a single Succeed flag.
 */
using UnityEngine;

public class AndroidCallLogin : AndroidCallBase
{
	public AndroidCallLogin() : base()
	{
		// Send and Recv start as fresh instances, so callers can fill fields without first
		// checking for null.
		Send = new SendData();
		Recv = new RecvData();
		Function = AndroidManager.Funtion.JALVEDORLogin;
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
		public string Language;
		public string DeviceType;
		public string OSVersion;
		public string ForumURL;
		public string GameId;
		public string AndroidId;
		public string SendATicketURL;
	}
}

public class AndroidCallPurchase : AndroidCallBase
{
	public AndroidCallPurchase() : base ()
	{
		Send = new SendData();
		Recv = new RecvData();
		Function = AndroidManager.Funtion.Purchase;
	}

	public SendData Send { get; set; }
	public RecvData Recv { get; set; }

	public class SendData
	{
		public string ServerName;
		public string UserId;
		public string ProductId;
	}

	public class RecvData
	{
		public bool Succeed;
	}
}

public class AndroidCallSwitchGoogleAccount : AndroidCallBase
{
	public AndroidCallSwitchGoogleAccount() : base()
	{
		Send = new SendData();
		Recv = new RecvData();
		Function = AndroidManager.Funtion.SwitchGoogleAccount;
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
