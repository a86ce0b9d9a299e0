/*
 * Starts an event dungeon stage; unlike the daily start, the request also names a StageIndex. The
 * reply adds DropMonster, DropRune and an EventCardIndex. The static constants give element
 * positions inside DropMonster and DropRune and inside the innermost lists of StageMonsterList and
 * DropUpgradeStoneList.
 */
using System.Collections.Generic;

public class PacketEventDungeonStart : PacketBase
{
	public class SendData : PacketBase.SendDataBase
	{
		public int Difficulty;
		public int StageIndex;
		public List<int> CardIndexList;
	}

	public class RecvData : PacketBase.RecvDataBase
	{
		public int UserBp { get; set; }
		public int UserGp { get; set; }
		public int ChargeBp { get; set; }
		public int Boss { get; set; }
		public List<int> StageGoldList { get; set; }
		public List<int> StageGuildStuffList { get; set; }
		public List<List<List<int>>> StageMonsterList { get; set; }
		public List<int> StageFeverList { get; set; }
		public List<int> DropMonster { get; set; }
		public List<int> DropRune { get; set; }
		public List<List<int>> DropUpgradeStoneList { get; set; }
		public int EventCardIndex { get; set; }
	}

	public PacketEventDungeonStart()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.EventDungeonStart;
	}

	public new SendData Send { get { return this.sendData as SendData; } }
	public new RecvData Recv { get { return this.recvData as RecvData; } }

	/// <summary>
	/// DropMonster is a flat List&lt;int&gt;, so these constants index it directly.
	/// DropMonster[DropMonster_Index] is element 0 and DropMonster[DropMonster_Size] is element 1,
	/// which needs a Count of at least 2.
	/// </summary>
	public static readonly int DropMonster_Index = 0;
	public static readonly int DropMonster_Size = 1;

	public static readonly int DropRune_Index = 0;
	public static readonly int DropRune_Size = 1;

	/// <summary>
	/// The same positions as in the daily start packet, applied to each innermost StageMonsterList
	/// entry.
	/// </summary>
	public static readonly int StageMonsterList_Index = 0;
	public static readonly int StageMonsterList_Size = 1;

	public static readonly int DropUpgradeStoneList_Index = 0;
	public static readonly int DropUpgradeStoneList_Count = 1;
}
