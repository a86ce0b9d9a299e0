/// <summary>
/// Both the request and the response are empty types, so the exchange carries only the
/// GuildAttackFail packet id and whatever the base payload types hold.
/// </summary>
public class PacketGuildAttackFail : PacketBase
{
	public PacketGuildAttackFail()
	{
		sendData = new SendData();
		recvData = new RecvData();
		
		PacketId = PacketID.GuildAttackFail;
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
