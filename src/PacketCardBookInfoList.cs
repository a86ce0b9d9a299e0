/// <summary>
/// Packet for GetCardBookInfoList: the request lists card book indexes as unsigned ints, and the
/// reply returns them as a jagged int array. Send and Recv return the base's data objects cast to
/// these nested types.
/// </summary>
public class PacketCardBookInfoList : PacketBase
{
	public PacketCardBookInfoList()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.GetCardBookInfoList;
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
		public System.Collections.Generic.List<uint> CardBookIndexList; // 클라이언트에서 보낸 카드북인덱스값

		public SendData()
		{ }
		
	}

    public class RecvData : PacketBase.RecvDataBase
    {
		// 도감에 등록된 모듬의 리스트
		public int[][] CardBookInfoList;

        public RecvData()
		{ }
		
	}
	#endregion
}
