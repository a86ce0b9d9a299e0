/// <summary>
/// Packet for CardUpgrade: the request names a card and a target level. The reply returns the card
/// index, the level reached, the gold cost as an int and the user's gold as a long. Send and Recv
/// cast the base's data objects to these types.
/// </summary>
public class PacketCardUpgrade : PacketBase
{
	public PacketCardUpgrade()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.CardUpgrade;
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
		{
		}

		public int CardIndex
		{
			get;
			set;
		}
		public int TargetLevel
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

		//강화한 카드 인덱스
		public int CardIndex
		{
			get;
			set;
		}
		//강화된 레벨
		public int TargetLevel
		{
			get;
			set;
		}
		//강화 비용
		public int CostGold
		{
			get;
			set;
		}
		public long UserGold
		{
			get;
			set;
		}
	}
    #endregion
}
