/// <summary>
/// Builds a chat-room join request carrying ChatId, UserName and LeaderCard. The reply body holds a
/// ChatId, and the constructor tags the exchange PacketID.ChatRoomJoin.
/// </summary>
public class PacketChatRoomJoin : PacketBase
{
	public class SendData : PacketBase.SendDataBase
	{
		public int ChatId;
		public string UserName;
		public int LeaderCard;
	}

	public class RecvData : PacketBase.RecvDataBase
	{
		public int ChatId;
	}

	public PacketChatRoomJoin()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.ChatRoomJoin;
	}

	public new SendData Send { get { return this.sendData as SendData; } }
	public new RecvData Recv { get { return this.recvData as RecvData; } }
}
