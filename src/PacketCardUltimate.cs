/// <summary>
/// Packet for CardUltimate: the request names one card. The reply returns that card index, its
/// ultimate count, the related book index and, in UltimateBookCount, that book index's level. Send
/// and Recv cast the base's data objects to these nested types.
/// </summary>
public class PacketCardUltimate : PacketBase
{
	public PacketCardUltimate()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.CardUltimate;
	}
	public SendData Send
	{
		get
		{
			return sendData as SendData;
		}
	}
	public RecvData Recv
	{
		get
		{
			return recvData as RecvData;
		}
	}

    #region Recv Data Close
    public class SendData : PacketBase.SendDataBase
	{
		public SendData()
		{
		}

		public int CardIndex
		{
			get;
			set;
		}
	}

	public class RecvData : PacketBase.RecvDataBase
	{
		public RecvData()
		{
		}

		///초월한 카드 인덱스
		public int CardIndex
		{
			get;
			set;
		}
		///초월 갯수
		public int UltimateCount
		{
			get;
			set;
		}
		///초월 북인덱스
		public int UltimateBookIndex
		{
			get;
			set;
		}

		///초월 북인덱스의 레벨
		public int UltimateBookCount
		{
			get;
			set;
		}
	}
    #endregion
}
