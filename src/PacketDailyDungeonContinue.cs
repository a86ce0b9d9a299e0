/// <summary>
/// Sends an empty request under PacketID.DailyDungeonContinue and exposes the reply's UserDiamond
/// through the typed Recv view.
/// </summary>
public class PacketDailyDungeonContinue : PacketBase
{
	public class SendData : PacketBase.SendDataBase
	{
	}

	public class RecvData : PacketBase.RecvDataBase
	{
		public int UserDiamond;
	}

	public PacketDailyDungeonContinue()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.DailyDungeonContinue;
	}

	public new SendData Send { get { return this.sendData as SendData; } }
	public new RecvData Recv { get { return this.recvData as RecvData; } }
}
