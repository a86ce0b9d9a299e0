/*
 * Login request to login.php that sends the UUID as a query parameter. The reply holds a user id,
 * an auth token, the game server's IP, port and name, and a Baned string.
 */
using UnityEngine;

public class WWWLogin : WWWBase
{
	public WWWLogin()
	{
		sendData = new SendData();
		recvData = new RecvData();

		Url = "login.php";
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
		public string UUID = string.Empty;			// 유니크한 ID
	}

	public class RecvData : RecvDataBase
	{
		public int UserId = 0;
		public string AuthToken = string.Empty;
		public string GS_IP = string.Empty;
        public int GS_Port = 0;
        public string GS_Name = string.Empty;
		public string Baned;
	}
}
