/*
 * Sign-up request to signup_user.php that sends UUID and Name as query parameters. The reply has
 * the same user id, auth token and game server fields as WWWLogin, without Baned.
 */
using UnityEngine;

public class WWWSignUp : WWWBase
{
	public WWWSignUp()
	{
		sendData = new SendData();
		recvData = new RecvData();

		Url = "signup_user.php";
	}

	 new public SendData Send
	{
		get { return sendData as SendData; }
	}

	 new public RecvData Recv
	{
		get { return recvData as RecvData; }
	}
	
	public class SendData : SendDataBase
	{
		public string UUID = string.Empty;
		public string Name = string.Empty;
	}

	public class RecvData : RecvDataBase
	{
		public int UserId = 0;
		public string AuthToken = string.Empty;
		public string GS_IP = string.Empty;
        public int GS_Port = 0;
        public string GS_Name = string.Empty;
	}
}
