/// <summary>
/// Wraps a request tagged PacketID.SetGuildBattleWeek: the caller fills Send.BattleWeek, and the
/// reply body has no fields beyond those of RecvDataBase.
/// </summary>
public class PacketChangeGuildBattleDays : PacketBase
{
	public class SendData : PacketBase.SendDataBase
	{
		public int BattleWeek;
	}

	public class RecvData : PacketBase.RecvDataBase
	{
	}

	public PacketChangeGuildBattleDays()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.SetGuildBattleWeek;
	}

	/// <summary>
	/// If sendData holds some other type, the as cast returns null rather than throwing. After this
	/// constructor that only happens if sendData is later replaced.
	/// </summary>
	public new SendData Send { get { return this.sendData as SendData; } }
	public new RecvData Recv { get { return this.recvData as RecvData; } }
}
