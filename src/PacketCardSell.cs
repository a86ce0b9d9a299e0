/// <summary>
/// Packet for CardSell: the request carries a list of card indexes. The reply returns the user's
/// gold as a long and the gold earned as an int. Send and Recv cast the base's data objects to
/// these nested types.
/// </summary>
public class PacketCardSell : PacketBase
{
	public PacketCardSell()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.CardSell;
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

		public System.Collections.Generic.List<int> CardIndexList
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

		public long UserGold
		{
			get;
			set;
		}
		public int EarnedGold
		{
			get;
			set;
		}
	}
    #endregion
}
