using System.Collections.Generic;

/// <summary>
/// Requests the card index list with an empty body. The reply's CardIndexList is a
/// List&lt;uint&gt;, the element type PacketGetCardInfoList sends in its request.
/// </summary>
public class PacketGetCardIndexList : PacketBase
{
	public class SendData : PacketBase.SendDataBase
	{
	}

	public class RecvData : PacketBase.RecvDataBase
	{
		public List<uint> CardIndexList;
	}

	public PacketGetCardIndexList()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.GetCardIndexList;
	}

	public new SendData Send { get { return this.sendData as SendData; } }
	public new RecvData Recv { get { return this.recvData as RecvData; } }
}
