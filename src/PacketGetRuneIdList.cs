using System.Collections.Generic;

/// <summary>
/// Requests with an empty body under PacketID.GetRuneIdList. The reply's RuneIdList is a
/// List&lt;ulong&gt;, the same type as the NewRuneId returned by the event dungeon clear packet.
/// </summary>
public class PacketGetRuneIdList : PacketBase
{
	public class SendData : PacketBase.SendDataBase
	{
	}

	public class RecvData : PacketBase.RecvDataBase
	{
		public List<ulong> RuneIdList;
	}

	public PacketGetRuneIdList()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.GetRuneIdList;
	}

	public new SendData Send { get { return this.sendData as SendData; } }
	public new RecvData Recv { get { return this.recvData as RecvData; } }
}
