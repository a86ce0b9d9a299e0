/// <summary>
/// Request and reply pair for GuildJoinReply: the request carries a member id and an Agree flag,
/// and the reply adds no fields to the base result.
/// </summary>
public class PacketApplicantReply : PacketBase
{
	public PacketApplicantReply()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.GuildJoinReply;
	}
	public SendData Send
	{
		get {
			return sendData as SendData;
		}
	}
	public RecvData Recv
	{
		get {
			return recvData as RecvData;
		}
	}

	public class SendData : PacketBase.SendDataBase
	{
		public uint MemberId;
		public bool Agree;

		public SendData()
		{ }
	}

	public class RecvData : PacketBase.RecvDataBase
	{
		public RecvData()
		{ }
	}
}
