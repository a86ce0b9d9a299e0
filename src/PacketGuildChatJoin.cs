/// <summary>
/// Sends GuildId, UserName and LeaderCard and expects a response with no fields. If they are not
/// set before sending, the three fields keep their defaults of 0, null and 0.
/// </summary>
public class PacketGuildChatJoin : PacketBase
{
	public PacketGuildChatJoin()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.GuildChatJoin;
	}

	public new SendData	Send { get { return sendData as SendData; } }
	public new RecvData	Recv { get { return recvData as RecvData; } }


	public class SendData : PacketBase.SendDataBase
	{
		public uint		GuildId = 0;
		public string	UserName = null;
		public int		LeaderCard = 0;
	}

	public class RecvData : PacketBase.RecvDataBase
	{
	}

}
