/// <summary>
/// Equips a monster to a card slot: the request sends an int CardIndex and a ulong MonsterId, and
/// the reply returns the same two fields under the same names.
/// </summary>
public class PacketMonsterEquip : PacketBase
{
	public PacketMonsterEquip()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.MonsterEquip;
	}
	
	public new SendData	Send { get { return sendData as SendData; } }
	public new RecvData	Recv { get { return recvData as RecvData; } }

	public class SendData : PacketBase.SendDataBase
	{
		public int		CardIndex { get; set; }
		public ulong	MonsterId { get; set; }
	}

	public class RecvData : PacketBase.RecvDataBase
	{
		public int		CardIndex { get; set; }
		public ulong	MonsterId { get; set; }
	}
}
