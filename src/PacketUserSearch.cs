/*
 * UserSearch packet. It sends a target name and receives that user's PersonalInfo, a type declared
 * under PacketGetPersonalInfo; the typed Send and Recv properties cast the base fields.
 */
using UnityEngine;

public class PacketUserSearch : PacketBase
{
	public PacketUserSearch()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.UserSearch;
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
		public string TargetName = string.Empty;         //검색하고 싶은 타겟 명
	}

	public class RecvData : RecvDataBase
	{
		public PacketGetPersonalInfo.PersonalInfo PersonalInfo = null;
	}
}
