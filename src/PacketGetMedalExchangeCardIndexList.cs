using System.Collections.Generic;

/// <summary>
/// Requests with an empty body under PacketID.GetMedalExchangeCardIndexList. The reply gives
/// CardExchangeIndex, RemainSeconds and a List&lt;uint&gt; of card indices.
/// </summary>
public class PacketGetMedalExchangeCardIndexList : PacketBase
{
	public class SendData : PacketBase.SendDataBase
	{
	}

	public class RecvData : PacketBase.RecvDataBase
	{
		public uint CardExchangeIndex;
		/// <summary>
		/// A count of seconds; for example, 3600 equals one hour.
		/// </summary>
		public int RemainSeconds;
		public List<uint> CardIndexList;
	}

	public PacketGetMedalExchangeCardIndexList()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.GetMedalExchangeCardIndexList;
	}

	public new SendData Send { get { return this.sendData as SendData; } }
	public new RecvData Recv { get { return this.recvData as RecvData; } }
}
