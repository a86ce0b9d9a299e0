/// <summary>
/// Sends PacketID.GuildManagerDelegate with one DelegateId. The reply adds no fields, so callers
/// see the outcome only through RecvDataBase members.
/// </summary>
public class PacketDelegateManager : PacketBase
{
	public class SendData : PacketBase.SendDataBase
	{
		public int DelegateId;
	}

	public class RecvData : PacketBase.RecvDataBase
	{
	}

	public PacketDelegateManager()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.GuildManagerDelegate;
	}

	public new SendData Send { get { return this.sendData as SendData; } }
	public new RecvData Recv { get { return this.recvData as RecvData; } }
}
