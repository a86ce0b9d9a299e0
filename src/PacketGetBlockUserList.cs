using System.Collections.Generic;

/// <summary>
/// Requests the block list with an empty body. The reply's BlockUserList is a List&lt;int&gt; that
/// the constructor leaves null until a reply fills it.
/// </summary>
public class PacketGetBlockUserList : PacketBase
{
	public class SendData : PacketBase.SendDataBase
	{
	}

	public class RecvData : PacketBase.RecvDataBase
	{
		public List<int> BlockUserList;
	}

	public PacketGetBlockUserList()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.GetBlockUserList;
	}

	public new SendData Send { get { return this.sendData as SendData; } }
	public new RecvData Recv { get { return this.recvData as RecvData; } }
}
