/// <summary>
/// Both the request and the response are empty types; the GuildDisband packet id set in the
/// constructor is all that marks this exchange.
/// </summary>
public class PacketGuildDisband : PacketBase
{
	public PacketGuildDisband()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.GuildDisband;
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
