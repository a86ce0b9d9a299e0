/// <summary>
/// Sends an empty request tagged PacketID.GetGoogleReviewReward; the reply returns one int,
/// UserDiamond.
/// </summary>
public class PacketGetGoogleReviewReward : PacketBase
{
	public class SendData : PacketBase.SendDataBase
	{
	}

	public class RecvData : PacketBase.RecvDataBase
	{
		public int UserDiamond;
	}

	public PacketGetGoogleReviewReward()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.GetGoogleReviewReward;
	}

	public new SendData Send { get { return this.sendData as SendData; } }
	public new RecvData Recv { get { return this.recvData as RecvData; } }
}
