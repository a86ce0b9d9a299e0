using System.Collections.Generic;

/// <summary>
/// Requests with an empty body. The reply's MonsterIdList is a List&lt;ulong&gt;, the same element
/// type that PacketGetMonsterInfoList sends.
/// </summary>
public class PacketGetMonsterIdList : PacketBase
{
	public class SendData : PacketBase.SendDataBase
	{
	}

	public class RecvData : PacketBase.RecvDataBase
	{
		public List<ulong> MonsterIdList;
	}

	public PacketGetMonsterIdList()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.GetMonsterIdList;
	}

	public new SendData Send { get { return this.sendData as SendData; } }
	public new RecvData Recv { get { return this.recvData as RecvData; } }
}
