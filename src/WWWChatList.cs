/*
 * Request to cs_list.php with no parameters, so its URL is just the path; the reply holds a chat
 * room user limit and an untyped servers value.
 */
using UnityEngine;

public class WWWChatList : WWWBase
{
	public WWWChatList()
	{
		sendData = new SendData();
		recvData = new RecvData();

		Url = "cs_list.php";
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
	}

	public class RecvData : RecvDataBase
	{
		public int CHAT_ROOM_USER_LIMIT = 0;
		public object servers = null;
	}
}
