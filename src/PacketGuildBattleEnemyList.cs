/// <summary>
/// Sends a request with no fields and receives a GuildLeagueInfo, which pairs a league level with
/// an int array of guild ids. GuildLeagueInfo is declared at top level, outside the packet class,
/// so other code can use it directly.
/// </summary>
public class PacketGuildBattleEnemyList : PacketBase
{
	public PacketGuildBattleEnemyList()
	{
		sendData = new SendData();
		recvData = new RecvData();
	}

	public new SendData Send { get { return sendData as SendData; } }
	public new RecvData Recv { get { return recvData as RecvData; } }


	public class SendData : PacketBase.SendDataBase
	{
	}

	public class RecvData : PacketBase.RecvDataBase
	{
		public GuildLeagueInfo GuildLeagueInfo = null;
	}
}

public class GuildLeagueInfo
{
	public int LeagueLevel = 0;                                 // 리그 레벨
	
	public int[] GuildIdList = null;							// 길드 아이디 리스트
}
