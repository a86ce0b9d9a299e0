/// <summary>
/// Both the request and the response are empty types, so the exchange carries only the GuildLeave
/// packet id and the base payload contents.
/// </summary>
public class PacketGuildLeave : PacketBase
{
	public PacketGuildLeave()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.GuildLeave;
	}

	public new SendData Send { get { return sendData as SendData; } }
	public new RecvData Recv { get { return recvData as RecvData; } }

	public class SendData : PacketBase.SendDataBase
	{
	}

	public class RecvData : PacketBase.RecvDataBase
	{
	}
}
