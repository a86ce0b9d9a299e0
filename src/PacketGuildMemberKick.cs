/// <summary>
/// Removes the member whose user id is given in BanishId, using the GuildMemberBanish packet id.
/// The reply returns the guild's member count and guild CP as int values.
/// </summary>
public class PacketGuildMemberKick : PacketBase
{
	public PacketGuildMemberKick()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.GuildMemberBanish;
	}

	public new SendData Send { get { return sendData as SendData; } }
	public new RecvData Recv { get { return recvData as RecvData; } }

	public class SendData : PacketBase.SendDataBase
	{
		public int BanishId = 0;                                            // 추방시킬 멤버 유저 Id
	}

	public class RecvData : PacketBase.RecvDataBase
	{
		public int MemberCount = 0;                                         // 변경된 현재 길드원 수
		public int GuildCp = 0;												// 변경된 길드 CP
	}
}
