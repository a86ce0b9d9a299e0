/// <summary>
/// Requests the next page of card book indexes after the given one.
/// </summary>
public class PacketCardBookIndexList : PacketBase
{
	public PacketCardBookIndexList()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.GetCardBookIndexList;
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
		public int LastCardBookIndex; // 마지막 도감 카드 값이 뭔지

		public SendData()
		{ }
		
	}
	public class RecvData : PacketBase.RecvDataBase
	{
		public System.Collections.Generic.List<int> CardBookIndexList; // 도감 받기 결과 추가된 CardBookIndex 리스트 
		/// <summary>
		/// Fixed page size used by the server, not the length of the list in this reply.
		/// </summary>
		public int CountPerPage;  // CardBookIndexList Count (고정 인자)

		public RecvData()
		{ }
		
	}
	#endregion
}
