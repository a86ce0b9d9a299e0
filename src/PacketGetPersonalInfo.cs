/// <summary>
/// Looks up one user by TargetUserId under PacketID.GetPersonalInfo. The reply wraps a nested
/// PersonalInfo holding the user id, name, level, chat and guild ids, guild name, leader card,
/// comment and LastLogin.
/// </summary>
public class PacketGetPersonalInfo : PacketBase
{
	public class SendData : PacketBase.SendDataBase
	{
		public int TargetUserId;
	}

	public class RecvData : PacketBase.RecvDataBase
	{
		public PersonalInfo PersonalInfo;
	}

	public class PersonalInfo
	{
		public int UserId;
		public string Name;
		public int Level;
		public int ChatId;
		public int GuildId;
		public string GuildName;
		public int LeaderCard;
		public string Comment;
		public int LastLogin;
	}

	public PacketGetPersonalInfo()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.GetPersonalInfo;
	}

	public new SendData Send { get { return this.sendData as SendData; } }
	public new RecvData Recv { get { return this.recvData as RecvData; } }
}
