/*
 * Creates a guild from a name, an int policy, a comment and a list of monster ids. The reply
 * returns the resulting GuildData as GuildInfo.
 */
using System.Collections.Generic;

public class PacketGuildCreate : PacketBase
{
	public PacketGuildCreate()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.GuildCreate;
	}

	public new SendData Send { get { return sendData as SendData; } }
	public new RecvData Recv { get { return recvData as RecvData; } }

	public class SendData : PacketBase.SendDataBase
	{
		public string Name { get; set; }
		public int Policy { get; set; }
		public string Comment { get; set; }
		/// <summary>
		/// These auto-properties have no initializers, so Name, Comment and MonsterIdList are null
		/// and Policy is 0 until set.
		/// </summary>
		public List<ulong> MonsterIdList { get; set; }
	}

	public class RecvData : PacketBase.RecvDataBase
	{
		public GuildData GuildInfo { get; set; }
	}
}
