/*
 * Pages through cleared local indexes: the request sends LastLocalIndex, starting at 0, and the
 * reply returns a flat int list with CountPerPage.
 */
using System.Collections.Generic;
using UnityEngine;

public class PacketGetWorldClearedLocalIndexList : PacketBase
{
	public PacketGetWorldClearedLocalIndexList()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.GetWorldClearedLocalIndexList;
	}
	
	public new SendData	Send { get { return sendData as SendData; } }
	public new RecvData	Recv { get { return recvData as RecvData; } }
	
	public class SendData : PacketBase.SendDataBase
	{
		/// <summary>
		/// An int cursor, unlike the uint cursors in the book and stone list packets.
		/// </summary>
		public int LastLocalIndex = 0;
	}

	public class RecvData : PacketBase.RecvDataBase
	{
		public List<int> LocalIndexList = null;					// 지역리스트  			
		public int CountPerPage = 0;
	}
}
