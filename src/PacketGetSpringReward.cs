/*
 * Sends a request with no fields and receives updated user balances. The reply also carries the
 * same SpringRemainSeconds countdown that PacketGetSpringRemainSeconds returns alone.
 */
using UnityEngine;

public class PacketGetSpringReward : PacketBase
{
	public PacketGetSpringReward()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.GetSpringReward;
	}
	
	public new SendData	Send { get { return sendData as SendData; } }
	public new RecvData	Recv { get { return recvData as RecvData; } }
	
	public class SendData : PacketBase.SendDataBase
	{
	}

	public class RecvData : PacketBase.RecvDataBase
	{
		public int UserGp = 0;               // 봄 이벤트 포인트
		/// <summary>
		/// Gold is a long while the other counters are int, so it can hold values above the int
		/// maximum of 2,147,483,647.
		/// </summary>
		public long UserGold = 0;			// 현재 골드 
		public int UserGuildStuff = 0;		// 길드 식료품
		public int UserMedal = 0;			// 메달 
		public int SpringRemainSeconds= 0;  // 봄 출시까지 남은 시간  		
					
	}
}
