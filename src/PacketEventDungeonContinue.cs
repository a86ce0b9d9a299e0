/// <summary>
/// Sends an empty request tagged PacketID.EventDungeonContinue. The reply's only field of its own,
/// UserDiamond, is read through the typed Recv property.
/// </summary>
public class PacketEventDungeonContinue : PacketBase
{
	public class SendData : PacketBase.SendDataBase
	{
	}

	public class RecvData : PacketBase.RecvDataBase
	{
		public int UserDiamond;
	}

	public PacketEventDungeonContinue()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.EventDungeonContinue;
	}

	public new SendData Send { get { return this.sendData as SendData; } }
	public new RecvData Recv { get { return this.recvData as RecvData; } }
}
