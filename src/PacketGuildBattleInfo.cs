public class PacketGuildBattleInfo : PacketBase
{
	/// <summary>
	/// No PacketId is set here either, unlike PacketGuildBattleInfoList.
	/// </summary>
	public PacketGuildBattleInfo()
	{
		sendData = new SendData();
		recvData = new RecvData();
	}

	public new SendData Send { get { return sendData as SendData; } }
	public new RecvData Recv { get { return recvData as RecvData; } }


	public class SendData : PacketBase.SendDataBase
	{
		public int GuildId = 0;				// 조회하고자 하는 길드
		public int LeagueId = 0;			// 조회하고자 하는 리그 Id
	}

	public class RecvData : PacketBase.RecvDataBase
	{
		public GuildBattleInfo GuildBattleInfo = null;
	}
}


public class GuildBattleInfo
{
	public int GuildId = 0;                                 // 길드 Id
	public string Name = null;                              // 이름
	public int LeagueId = 0;								// 참여중인 리그 Id
	public int LeagueLevel = 0;								// 참여중인 리그 레벨
	/// <summary>
	/// This score adds up over time and is not reset on each battle.
	/// </summary>
	public int Cp = 0;                                      // 길드 전투 점수 (누적)
	public int ComboCount = 0;								// 몇 연승인지
	/// <summary>
	/// Only has meaning while ComboCount is greater than 0.
	/// </summary>
	public string LastComboUserName = null;					// 연승이 이어지는 경우 마지막 길드원이 누군지
	public int LastAttackGuildId = 0;						// 마지막 전투 상대
	public int PrayerCount = 0;                             // 기원 횟수
	/// <summary>
	/// An int timestamp, and its unit is not given here.
	/// </summary>
	public int PrayerExpire = 0;							// 기원 만료 시간
    public int CheerCount = 0;                              // 응원 횟수 
	public int Rank = 0;									// 랭킹
}
