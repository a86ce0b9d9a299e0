/*
 * Sends a request with no fields and reads back a single int countdown, SpringRemainSeconds, which
 * stays 0 until a reply fills it.
 */
using UnityEngine;

public class PacketGetSpringRemainSeconds : PacketBase
{
	public PacketGetSpringRemainSeconds()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.GetSpringRemainSeconds;
	}
	
	public new SendData	Send { get { return sendData as SendData; } }
	public new RecvData	Recv { get { return recvData as RecvData; } }
	
	/// <summary>
	/// This type has no fields, so the request carries only what SendDataBase defines.
	/// </summary>
	public class SendData : PacketBase.SendDataBase
	{
	}

	public class RecvData : PacketBase.RecvDataBase
	{
		public int SpringRemainSeconds = 0;  // 봄 출시까지 남은 시간  					
	}
}
