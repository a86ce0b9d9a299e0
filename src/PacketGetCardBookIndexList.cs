using System.Collections.Generic;

/// <summary>
/// Sends LastCardBookIndex and gets back CardBookIndexList as uint values together with
/// CountPerPage, all under PacketID.GetCardBookIndexList.
/// </summary>
public class PacketGetCardBookIndexList : PacketBase
{
	public class SendData : PacketBase.SendDataBase
	{
		public uint LastCardBookIndex;
	}

	public class RecvData : PacketBase.RecvDataBase
	{
		public List<uint> CardBookIndexList;
		public int CountPerPage;
	}

	public PacketGetCardBookIndexList()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.GetCardBookIndexList;
	}

	public new SendData Send { get { return this.sendData as SendData; } }
	public new RecvData Recv { get { return this.recvData as RecvData; } }
}
