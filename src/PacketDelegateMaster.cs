/// <summary>
/// Has the same shape as the manager delegation packet but is tagged PacketID.GuildMasterDelegate.
/// The request carries one DelegateId and the reply body declares nothing of its own.
/// </summary>
public class PacketDelegateMaster : PacketBase
{
	public class SendData : PacketBase.SendDataBase
	{
		public int DelegateId;
	}

	public class RecvData : PacketBase.RecvDataBase
	{
	}

	public PacketDelegateMaster()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.GuildMasterDelegate;
	}

	public new SendData Send { get { return this.sendData as SendData; } }
	public new RecvData Recv { get { return this.recvData as RecvData; } }
}
