using System.Collections.Generic;

/// <summary>
/// Sends a List&lt;ulong&gt; of monster ids and receives MonsterInfoList as a list of ulong lists.
/// Each entry has no named fields, so its values are read by position.
/// </summary>
public class PacketGetMonsterInfoList : PacketBase
{
	public class SendData : PacketBase.SendDataBase
	{
		public List<ulong> MonsterIdList;
	}

	public class RecvData : PacketBase.RecvDataBase
	{
		public List<List<ulong>> MonsterInfoList;
	}

	public PacketGetMonsterInfoList()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.GetMonsterInfoList;
	}

	public new SendData Send { get { return this.sendData as SendData; } }
	public new RecvData Recv { get { return this.recvData as RecvData; } }
}
