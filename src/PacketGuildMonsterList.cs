/*
 * Sends a uint GuildId and receives that guild's monsters as rows of ulong lists.
 */
using System.Collections.Generic;

public class PacketGuildMonsterList : PacketBase
{
	public PacketGuildMonsterList()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.GetGuildMonsterList;
	}

	public new SendData Send { get { return sendData as SendData; } }
	public new RecvData Recv { get { return recvData as RecvData; } }

	public class SendData : PacketBase.SendDataBase
	{
		public uint GuildId = 0;
	}

	public class RecvData : PacketBase.RecvDataBase
	{
		/// <summary>
		/// Stays null until a reply assigns it.
		/// </summary>
		public List<List<ulong>> GuildMonsterList = null;
	}
}
