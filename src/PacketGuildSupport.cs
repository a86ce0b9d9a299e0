/*
 * Sends a request with no fields under the GuildCheer packet id. The reply carries updated int
 * counters: event points, user CP, guild CP, the guild's cheer count and the combo count.
 */
using UnityEngine;

public class PacketGuildSupport : PacketBase
{
	public PacketGuildSupport()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.GuildCheer;
	}

	public new SendData Send { get { return sendData as SendData; } }
	public new RecvData Recv { get { return recvData as RecvData; } }

	/// <summary>
	/// This type has no fields, so the request carries only what SendDataBase defines.
	/// </summary>
	public class SendData : PacketBase.SendDataBase
	{
	}

	/// <summary>
	/// Each field defaults to 0, so a reply that omits one cannot be distinguished from a real
	/// zero.
	/// </summary>
	public class RecvData : PacketBase.RecvDataBase
	{
		public int UserGp = 0;                                              // 변경된 봄 이벤트 포인트
		public int UserCp = 0;                                              // 변경된 유저 CP
        public int GuildCp = 0;                                             // 변경된 길드 CP
        public int CheerCount = 0;                                          // 길드 응원 횟수 
		public int ComboCount = 0;											// 콤보 수
	}
}
