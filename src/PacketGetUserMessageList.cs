using System.Collections.Generic;
using UnityEngine;

public class PacketGetUserMessageList : PacketBase
{
	public PacketGetUserMessageList()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.GetUserMessageList;
	}
	
	public new SendData	Send { get { return sendData as SendData; } }
	public new RecvData	Recv { get { return recvData as RecvData; } }
	
	public class SendData : PacketBase.SendDataBase
	{
		public int TargetUserId = 0;			// 메시지 확인하고자 하는사람 UserId

		/// <summary>
		/// Paging cursor, 0 for the first page.
		/// </summary>
		public ulong LastMsgId = 0;			// 받고 있는 List에서 맨 마지막 Msg Id
	}

	public class RecvData : PacketBase.RecvDataBase
	{
		/// <summary>
		/// Only the ids come back, and each message is then fetched with PacketGetUserMessageInfo.
		/// </summary>
		public List<ulong> UserMessageList = null;  // 메시지.

		public int CountPerPage = 0;				// 한번에 내리는 개수
	}	
}
