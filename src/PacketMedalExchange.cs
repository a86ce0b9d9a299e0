/*
 * Exchanges medals for an item chosen by three index values, and receives the remaining medal
 * count plus three int lists.
 */
using System.Collections.Generic;
using System;


public class PacketMedalExchange : PacketBase
{
	public PacketMedalExchange()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.MedalExchange;
	}

	public new SendData Send { get { return sendData as SendData; } }
	public new RecvData Recv { get { return recvData as RecvData; } }

	public class SendData : PacketBase.SendDataBase
	{
		public int MedalExchangeIndex { get; set; }
		public int Index { get; set; }
		/// <summary>
		/// This is uint, while the other two indexes are int.
		/// </summary>
		public uint CardExchangeIndex { get; set; }

	}

	public class RecvData : PacketBase.RecvDataBase
	{
		public int UserMedal { get; set; }
		/// <summary>
		/// These auto-properties have no initializers, so any list the reply does not fill stays
		/// null and must be checked before use.
		/// </summary>
		public List <int> CardInfo { get; set; }
		public List <int> UltimateBookInfo { get; set; }
		public List <int> UpgradeStoneInfo { get; set; }
	}
}
