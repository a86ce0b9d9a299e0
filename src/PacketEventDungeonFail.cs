/// <summary>
/// Neither direction carries fields of its own; the exchange is identified only by
/// PacketID.EventDungeonFail plus whatever the base bodies define.
/// </summary>
public class PacketEventDungeonFail : PacketBase
{
	public class SendData : PacketBase.SendDataBase
	{
	}

	public class RecvData : PacketBase.RecvDataBase
	{
	}

	public PacketEventDungeonFail()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.EventDungeonFail;
	}

	public new SendData Send { get { return this.sendData as SendData; } }
	public new RecvData Recv { get { return this.recvData as RecvData; } }
}
