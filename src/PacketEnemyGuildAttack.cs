/*
 * Starts an attack tagged PacketID.GuildAttackStart: the request names TargetGuildId and
 * Difficulty. The reply returns GP, a prayer count and a list of MonsterList entries.
 */
using System.Collections.Generic;

public class PacketEnemyGuildAttack : PacketBase
{
	public class SendData : PacketBase.SendDataBase
	{
		public int TargetGuildId;
		public int Difficulty;
	}

	public class RecvData : PacketBase.RecvDataBase
	{
		public int UserGp;
		public int PrayerCount;
		public List<MonsterList> MonsterList;
	}

	/// <summary>
	/// One element of RecvData.MonsterList, pairing a MonsterIndex with a MonsterSize.
	/// </summary>
	public class MonsterList
	{
		public int MonsterIndex;
		public int MonsterSize;
	}

	public PacketEnemyGuildAttack()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.GuildAttackStart;
	}

	public new SendData Send { get { return this.sendData as SendData; } }
	public new RecvData Recv { get { return this.recvData as RecvData; } }
}
