/// <summary>
/// Pairs an empty request with a reply holding UserDiamond under PacketID.API_Charge. The
/// constructor installs both bodies, so Send and Recv are typed views of them.
/// </summary>
public class PacketCharge : PacketBase
{
	public class SendData : PacketBase.SendDataBase
	{
	}

	public class RecvData : PacketBase.RecvDataBase
	{
		public int UserDiamond;
	}

	public PacketCharge()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.API_Charge;
	}

	public new SendData Send { get { return this.sendData as SendData; } }
	public new RecvData Recv { get { return this.recvData as RecvData; } }
}
