/*
 * Sends an int GuildId and receives a list of member rows. Each row holds profile values, CP, int
 * LastLogin and Created values, and the member's monsters as nested ulong lists.
 */
using System.Collections.Generic;

public class PacketGuildMember : PacketBase
{
	public PacketGuildMember()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.GetGuildMemberList;
	}

	public new SendData Send { get { return sendData as SendData; } }
	public new RecvData Recv { get { return recvData as RecvData; } }

	public class SendData : PacketBase.SendDataBase
	{
		public int GuildId = 0;                                              // 길드 Id
	}
	
	public class RecvData : PacketBase.RecvDataBase
	{
		/// <summary>
		/// This is an auto-property with no initializer, so it is null until a reply assigns it.
		/// </summary>
		public List<GuildMemberList> GuildMemberList { get; set; }           // 길드 멤버 리스트
	}

	/// <summary>
	/// Although the name suggests a list, each instance is a single member row. MonsterList inside
	/// it defaults to null.
	/// </summary>
	public class GuildMemberList
	{
		public int UserId = 0;
		public string Name = null;
		public int Level = 0;
		public int LeaderCard = 0;
		public int Cp = 0;
		public List<List<ulong>> MonsterList = null;
		public int LastLogin = 0;
		public int Created = 0;
	}
}
