/// <summary>
/// Packet for BpCharge: the request has no fields of its own, and the reply carries the user's held
/// diamond and BP counts. Send and Recv cast the base's data objects to these nested types.
/// </summary>
public class PacketBpCharge : PacketBase
{
	public PacketBpCharge()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.BpCharge;
	}
	public SendData Send
	{
		get {
			return sendData as SendData;
		}
	}
	public RecvData Recv
	{
		get {
			return recvData as RecvData;
		}
	}

	#region Recv Data Close
	public class SendData : PacketBase.SendDataBase
	{
		public SendData()
		{ }
	}

	public class RecvData : PacketBase.RecvDataBase
	{
		public int UserDiamond; // 보유 다이아
		public int UserBp; // 보유 BP

		public RecvData()
		{ }
	}
	#endregion
}
