/*
 * Given a LeagueId, returns a list of GuildBattleInfo records. This is the same top-level type
 * that PacketGuildBattleInfo returns one at a time.
 */
using System.Collections.Generic;


public class PacketGuildBattleInfoList : PacketBase
{
	public PacketGuildBattleInfoList()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.GetGuildBattleInfoList;
	}

	public new SendData Send { get { return sendData as SendData; } }
	public new RecvData Recv { get { return recvData as RecvData; } }


	public class SendData : PacketBase.SendDataBase
	{
		public int LeagueId = 0;			// 조회하고자 하는 리그 Id
	}

	public class RecvData : PacketBase.RecvDataBase
	{
		/// <summary>
		/// Null until a reply assigns it; an empty league is not distinguishable from no reply
		/// unless the list is checked.
		/// </summary>
		public List<GuildBattleInfo> GuildBattleInfoList = null;
	}
}
