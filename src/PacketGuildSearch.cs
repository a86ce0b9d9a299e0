/*
 * Searches guilds by a name string and an int policy, and receives matching guild ids as a uint
 * list.
 */
using System.Collections.Generic;
using UnityEngine;

public class PacketGuildSearch : PacketBase
{
	public PacketGuildSearch()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.SearchGuildList;
	}

	public new SendData Send { get { return sendData as SendData; } }
	public new RecvData Recv { get { return recvData as RecvData; } }

	public class SendData : PacketBase.SendDataBase
	{
		/// <summary>
		/// Defaults to null, which is the value sent if no name is set. Policy likewise stays 0
		/// unless assigned.
		/// </summary>
		public string Name = null;
		public int Policy = 0;
	}

	public class RecvData : PacketBase.RecvDataBase
	{
		/// <summary>
		/// This is an auto-property with no initializer, so it is null until a reply sets it.
		/// </summary>
		public List<uint> GuildIdList { get; set; }
	}
}
