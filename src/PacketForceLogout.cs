/// <summary>
/// Both bodies are empty, so this packet conveys only its PacketID.API_ForceLogout tag and the base
/// body fields.
/// </summary>
public class PacketForceLogout : PacketBase
{
	public class SendData : PacketBase.SendDataBase
	{
	}

	public class RecvData : PacketBase.RecvDataBase
	{
	}

	public PacketForceLogout()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.API_ForceLogout;
	}

	public new SendData Send { get { return this.sendData as SendData; } }
	public new RecvData Recv { get { return this.recvData as RecvData; } }
}
