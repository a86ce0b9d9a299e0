/// <summary>
/// Sends a uint GuildId and receives that guild's GuildData. Both are auto-properties with no
/// initializers, so GuildInfo is null until a reply sets it.
/// </summary>
public class PacketGuildInfo : PacketBase
{
	public PacketGuildInfo()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.GetGuildInfo;
	}

	public new SendData Send { get { return sendData as SendData; } }
	public new RecvData Recv { get { return recvData as RecvData; } }

	public class SendData : PacketBase.SendDataBase
	{
		public uint GuildId { get; set; }
	}

	public class RecvData : PacketBase.RecvDataBase
	{
		public GuildData GuildInfo { get; set; }
	}
}
