/*
 * Request to get_gcs.php that sends GuildId as a query parameter, for example
 * "/get_gcs.php?GuildId=5". The reply gives the guild chat server's IP, port and name with the
 * guild id.
 */
using UnityEngine;

public class WWWGuildChatServer : WWWBase
{
	public WWWGuildChatServer()
	{
		sendData = new SendData();
		recvData = new RecvData();
		
		Url = "get_gcs.php";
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
		public uint GuildId = 0;
	}
	
	public class RecvData : RecvDataBase
	{
		public uint GuildId = 0;
		public string GCS_IP = string.Empty;
		public int GCS_Port = 0;
		public string GCS_Name = string.Empty;
	}
}
