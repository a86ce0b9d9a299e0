/*
 * Sells monsters given as a uint id list, and receives the user's new gold total and the gold
 * earned from this sale.
 */
using System.Collections.Generic;

public class PacketMonsterSell : PacketBase
{
	public PacketMonsterSell()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.MonsterSell;
	}

	public new SendData Send { get { return sendData as SendData; } }
	public new RecvData Recv { get { return recvData as RecvData; } }

	public class SendData : PacketBase.SendDataBase
	{
		public List<uint> MonsterIdList { get; set; }
	}

	public class RecvData : PacketBase.RecvDataBase
	{
		/// <summary>
		/// The total is a long, while EarnedGold is an int.
		/// </summary>
		public long UserGold { get; set; }
		public int EarnedGold { get; set; }
	}
}
