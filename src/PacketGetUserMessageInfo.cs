/// <summary>
/// Looks up one message by MsgId for a TargetUserId and returns it as a nested UserMessageInfo
/// record holding sender details, text and int Created and Expire values. RecvData.UserMessageInfo
/// stays null until a reply assigns it, so readers must check it before use.
/// </summary>
public class PacketGetUserMessageInfo : PacketBase
{
	public PacketGetUserMessageInfo()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.GetUserMessageInfo;
	}

	public new SendData Send { get { return sendData as SendData; } }
	public new RecvData Recv { get { return recvData as RecvData; } }


	public class SendData : PacketBase.SendDataBase
	{
		public ulong MsgId = 0;
		public int TargetUserId = 0;			// 메시지 확인하고자 하는사람 UserId
	}

	public class RecvData : PacketBase.RecvDataBase
	{
		public UserMessageInfo UserMessageInfo = null;
	}

	public class UserMessageInfo
	{
		public long MsgId = 0;
		public uint UserId = 0;
		public string Name = null;
		public uint LeaderCard = 0;
		public string Message = null;
		public int Created = 0;
		public int Expire = 0;
	}
}
