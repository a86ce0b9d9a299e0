/*
 * Applies to a guild by sending a GuildId and a list of monster ids, and expects a reply with no
 * fields.
 */
using System.Collections.Generic;

public class PacketGuildJoinRequest : PacketBase
{
	public PacketGuildJoinRequest()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.GuildJoinRequest;
	}

	public new SendData Send { get { return sendData as SendData; } }
	public new RecvData Recv { get { return recvData as RecvData; } }

	public class SendData : PacketBase.SendDataBase
	{
		/// <summary>
		/// These fields have no initializers, so GuildId is 0 and MonsterIdList is null unless set.
		/// </summary>
		public uint GuildId;
		public List<ulong> MonsterIdList;
	}

	public class RecvData : PacketBase.RecvDataBase
	{
	}
}
