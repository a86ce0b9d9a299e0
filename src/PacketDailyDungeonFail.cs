/// <summary>
/// Both bodies are empty subclasses, so this exchange carries only what SendDataBase and
/// RecvDataBase define, tagged PacketID.DailyDungeonFail.
/// </summary>
public class PacketDailyDungeonFail : PacketBase
{
	public class SendData : PacketBase.SendDataBase
	{
	}

	public class RecvData : PacketBase.RecvDataBase
	{
	}

	public PacketDailyDungeonFail()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.DailyDungeonFail;
	}

	public new SendData Send { get { return this.sendData as SendData; } }
	public new RecvData Recv { get { return this.recvData as RecvData; } }
}
