/*
 * Starts a daily dungeon run: the request names a Difficulty and a list of card indices. The reply
 * supplies per-stage gold, guild stuff, monster, fever and upgrade stone lists plus BP and GP
 * values. The static constants at the end give positions inside the innermost lists of
 * StageMonsterList and DropUpgradeStoneList.
 */
using System.Collections.Generic;

public class PacketDailyDungeonStart : PacketBase
{
	public class SendData : PacketBase.SendDataBase
	{
		public int Difficulty;
		public List<int> CardIndexList;
	}

	public class RecvData : PacketBase.RecvDataBase
	{
		public int UserBp { get; set; }
		public int UserGp { get; set; }
		public int ChargeBp { get; set; }
		public int Boss { get; set; }
		public uint StageIndex { get; set; }
		public List<int> StageGoldList { get; set; }
		public List<int> StageGuildStuffList { get; set; }
		public List<List<List<int>>> StageMonsterList { get; set; }
		public List<int> StageFeverList { get; set; }
		public List<List<int>> DropUpgradeStoneList { get; set; }
	}

	public PacketDailyDungeonStart()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.DailyDungeonStart;
	}

	public new SendData Send { get { return this.sendData as SendData; } }
	public new RecvData Recv { get { return this.recvData as RecvData; } }

	/// <summary>
	/// These are positions inside each innermost StageMonsterList entry: for an entry e,
	/// e[StageMonsterList_Index] is element 0 and e[StageMonsterList_Size] is element 1. Each entry
	/// therefore needs at least two elements.
	/// </summary>
	public static readonly int StageMonsterList_Index = 0;
	public static readonly int StageMonsterList_Size = 1;

	/// <summary>
	/// Likewise, for each inner list d of DropUpgradeStoneList, d[DropUpgradeStoneList_Index] reads
	/// element 0 and d[DropUpgradeStoneList_Count] reads element 1.
	/// </summary>
	public static readonly int DropUpgradeStoneList_Index = 0;
	public static readonly int DropUpgradeStoneList_Count = 1;
}
