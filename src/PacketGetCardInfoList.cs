using System.Collections.Generic;

/// <summary>
/// Sends a List&lt;uint&gt; of card indices and receives CardInfoList as a List&lt;object&gt;, so
/// callers must cast or inspect each element before use.
/// </summary>
public class PacketGetCardInfoList : PacketBase
{
	public class SendData : PacketBase.SendDataBase
	{
		public List<uint> CardIndexList;
	}

	public class RecvData : PacketBase.RecvDataBase
	{
		public List<object> CardInfoList;
	}

	public PacketGetCardInfoList()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.GetCardInfoList;
	}

	public new SendData Send { get { return this.sendData as SendData; } }
	public new RecvData Recv { get { return this.recvData as RecvData; } }
}
