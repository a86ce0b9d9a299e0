/// <summary>
/// Upgrades a monster by sending an int MonsterId and a count of upgrade stones. The reply returns
/// the monster id as a ulong, its new MonsterSize, and the remaining stone count and stone index.
/// All the properties default to 0 until set.
/// </summary>
public class PacketMonsterUpgrade : PacketBase
{
	public PacketMonsterUpgrade()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.MonsterUpgrade;
	}
	
	public new SendData	Send { get { return sendData as SendData; } }
	public new RecvData	Recv { get { return recvData as RecvData; } }

	public class SendData : PacketBase.SendDataBase
	{
		public int MonsterId { get; set; }
		public int UpgradeStoneCount { get; set; }
	}

	public class RecvData : PacketBase.RecvDataBase
	{
		public ulong MonsterId { get; set; }
		public int MonsterSize { get; set; }
		public int UpgradeStoneCount { get; set; }
		public int UpgradeStoneIndex { get; set; } 
	}
}
