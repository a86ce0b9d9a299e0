/*
 * Request and reply types for the app-config native call. AndroidManager.Call sends it by its
 * Function name, and ResponseAppConfig replaces Recv with a RecvData deserialized from the JSON
 * reply, so the empty RecvData made by the constructor lasts only until a reply other than "Error"
 * arrives.
 */
using System;


public class AndroidCallGetAppConfig : AndroidCallBase
{
	public AndroidCallGetAppConfig()
	{
		Send = new SendData();
		Recv = new RecvData();
		Function = AndroidManager.Funtion.JALVEDORAppConfig;
	}

	public SendData Send { get; set; }
	public RecvData Recv { get; set; }

	public class SendData
	{

	}

	public class RecvData
	{
		public UpdateInfo Update;
		public LoginServerInfo[] LoginServer;
	}

	public class UpdateInfo
	{
		/// <summary>
		/// Every field, the flags included, stays a string as the JSON carries it; this class
		/// converts none of them.
		/// </summary>
		public string isMaintain;
		public string StartTime;
		public string EndTime;
		public string MaintainContent;
		public string Version;
		public string VersionPrompt;
		public string VersionCompel;
		public string Url;
		public string Size;
		public string Content;
		public string CompelContent;
		public string CashShowFlag;
		public string RateShowFlag;
		public string OfferShowFlag;
		public string ShowNotice;
		public string NoticeContent;
		public string LoginTrackFlag;
		public string BugCollectFlag;
	}

	public class LoginServerInfo
	{
		public string Url;
	}

}
