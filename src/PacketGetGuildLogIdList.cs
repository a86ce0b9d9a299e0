using System.Collections.Generic;

/// <summary>
/// Sends GuildId, LastLogId and a MsgType chosen from the constants at the end. The reply holds
/// ulong log ids plus CountPerPage. Each id has the same ulong type as the LogId that
/// PacketGetGuildLogInfo sends.
/// </summary>
public class PacketGetGuildLogIdList : PacketBase
{
	public class SendData : PacketBase.SendDataBase
	{
		public uint GuildId;
		public ulong LastLogId;
		/// <summary>
		/// Set to MsgType_GuildLog (1) or MsgType_GuildBattle (2).
		/// </summary>
		public int MsgType;
	}

	public class RecvData : PacketBase.RecvDataBase
	{
		public List<ulong> GuildLogIdList;
		public int CountPerPage;
	}

	public PacketGetGuildLogIdList()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.GetGuildLogIdList;
	}

	public new SendData Send { get { return this.sendData as SendData; } }
	public new RecvData Recv { get { return this.recvData as RecvData; } }

	public static readonly int MsgType_GuildLog = 1;
	public static readonly int MsgType_GuildBattle = 2;
}
