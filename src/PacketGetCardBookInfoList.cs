using System.Collections.Generic;

/// <summary>
/// Takes a List&lt;uint&gt; of card book indices, the same element type the index-list reply
/// returns. It receives CardBookInfoList as a List&lt;uint&gt; under PacketID.GetCardBookInfoList.
/// </summary>
public class PacketGetCardBookInfoList : PacketBase
{
	public class SendData : PacketBase.SendDataBase
	{
		public List<uint> CardBookIndexList;
	}

	public class RecvData : PacketBase.RecvDataBase
	{
		public List<uint> CardBookInfoList;
	}

	public PacketGetCardBookInfoList()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.GetCardBookInfoList;
	}

	public new SendData Send { get { return this.sendData as SendData; } }
	public new RecvData Recv { get { return this.recvData as RecvData; } }
}
