/// <summary>
/// SetGuildChatUserLeaderCard packet that sends a guild id and a leader card value along with the
/// base user id; its reply carries only the base Result.
/// </summary>
public class PakcetSetGuildChatUserLeaderCard : PacketBase
{
	public PakcetSetGuildChatUserLeaderCard()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.SetGuildChatUserLeaderCard;
	}

	 new public SendData Send
	{
		get { return sendData as SendData; }
	}

	 new public RecvData Recv
	{
		get { return recvData as RecvData; }
	}

	public class SendData : SendDataBase
	{
		public uint GuildId { get; set; }
		public int LeaderCard { get; set;}
	}

	public class RecvData : RecvDataBase
	{
	}
}
