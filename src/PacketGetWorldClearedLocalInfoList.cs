/*
 * Sends a single LocalIndex and receives LocalInfoList as rows of int lists. Unlike the index-list
 * packet, the reply carries no CountPerPage.
 */
using System.Collections.Generic;
using UnityEngine;

public class PacketGetWorldClearedLocalInfoList : PacketBase
{
	public PacketGetWorldClearedLocalInfoList()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.GetWorldClearedLocalInfoList;
	}
	
	public new SendData	Send { get { return sendData as SendData; } }
	public new RecvData	Recv { get { return recvData as RecvData; } }
	
	public class SendData : PacketBase.SendDataBase
	{
		public int LocalIndex = 0;
	}

	public class RecvData : PacketBase.RecvDataBase
	{
		/// <summary>
		/// Stays null until a reply assigns it.
		/// </summary>
		public List<List<int>> LocalInfoList = null;					// 지역리스트  			
	}	
}
