/*
 * Fetches the list in pages. The request carries LastUltimateBookIndex as a starting point, and
 * the reply returns rows of int lists together with CountPerPage.
 */
using System.Collections.Generic;
using UnityEngine;

public class PacketGetUltimateBookList_Light : PacketBase
{
	public PacketGetUltimateBookList_Light()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.GetUltimateBookList_Light;
	}
	
	public new SendData	Send { get { return sendData as SendData; } }
	public new RecvData	Recv { get { return recvData as RecvData; } }
	
	public class SendData : PacketBase.SendDataBase
	{
		/// <summary>
		/// This is uint and defaults to 0, which is the value sent if the caller never sets it.
		/// </summary>
		public uint	LastUltimateBookIndex = 0;
	}

	public class RecvData : PacketBase.RecvDataBase
	{
		public List<List<int>> UltimateBookList_Light = null;   // 필살서  		
		public int CountPerPage = 0;
	}
}
