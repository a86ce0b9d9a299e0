/// <summary>
/// Sends one ulong LogId and receives GuildLogInfo typed as PacketRecvMsg.RecvData, so a log entry
/// has the same body type that PacketRecvMsg uses for its reply.
/// </summary>
public class PacketGetGuildLogInfo : PacketBase
{
	public class SendData : PacketBase.SendDataBase
	{
		public ulong LogId;
	}

	public class RecvData : PacketBase.RecvDataBase
	{
		// 参考PacketRecvMsg.RecvData.
		public PacketRecvMsg.RecvData GuildLogInfo;
	}

	public PacketGetGuildLogInfo()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.GetGuildLogInfo;
	}

	public new SendData Send { get { return this.sendData as SendData; } }
	public new RecvData Recv { get { return this.recvData as RecvData; } }
}
