using System.Collections.Generic;

public class PacketGuildAttackStart : PacketBase
{
	public PacketGuildAttackStart()
	{
		sendData = new SendData();
		recvData = new RecvData();
		
		PacketId = PacketID.GuildAttackStart;
	}

	public new SendData Send { get { return sendData as SendData; } }
	public new RecvData Recv { get { return recvData as RecvData; } }

	public class SendData : PacketBase.SendDataBase
	{
		public int TargetGuildId = 0;										// 타겟 길드
		public int Difficulty = 0;											// 난이도
	}

	public class RecvData : PacketBase.RecvDataBase
	{
		/// <summary>
		/// This is the point total after the attack starts, not the amount changed.
		/// </summary>
		public int UserGp = 0;                                              // 변경된 봄 이벤트 포인트
		public int CheerCount = 0;                                          // 상대 길드 응원 횟수
		public int PrayerCount = 0;                                         // 상대 길드 기원 수
		/// <summary>
		/// Each inner list describes one monster, as int values.
		/// </summary>
		public List<List<int>> MonsterList = null;							// 출전한 몬스터 리스트
		public string EnemyGuildName = null;								// 상대 길드 이름
	}
}
