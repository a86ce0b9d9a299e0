/// <summary>
/// Sends an empty body and reads back one int, GiftCount, from the reply, tagged
/// PacketID.GetGiftCount.
/// </summary>
public class PacketGetGiftCount : PacketBase
{
	public class SendData : PacketBase.SendDataBase
	{
	}

	public class RecvData : PacketBase.RecvDataBase
	{
		public int GiftCount;
	}

	public PacketGetGiftCount()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.GetGiftCount;
	}

	public new SendData Send { get { return this.sendData as SendData; } }
	public new RecvData Recv { get { return this.recvData as RecvData; } }
}
