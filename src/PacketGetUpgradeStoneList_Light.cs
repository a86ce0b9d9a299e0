/*
 * Fetches the list in pages. The request carries LastUpgradeStoneIndex as a starting point, and
 * the reply returns rows of int lists together with CountPerPage.
 */
using System.Collections.Generic;
using UnityEngine;

public class PacketGetUpgradeStoneList_Light : PacketBase
{
	public PacketGetUpgradeStoneList_Light()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.GetUpgradeStoneList_Light;
	}
	
	public new SendData	Send { get { return sendData as SendData; } }
	public new RecvData	Recv { get { return recvData as RecvData; } }
	
	public class SendData : PacketBase.SendDataBase
	{
		/// <summary>
		/// This is uint and defaults to 0, which is the value sent if the caller never sets it.
		/// </summary>
		public uint	LastUpgradeStoneIndex = 0;
	}

	public class RecvData : PacketBase.RecvDataBase
	{
		public List<List<int>> UpgradeStoneList_Light = null;   // 강화석
				
		public int CountPerPage = 0;
	}
}
