/// <summary>
/// Packet for CardEvolution. The constructor fills the base's send and receive slots with the
/// nested types and sets the id; Send and Recv cast them back and yield null if a slot holds
/// another type. The request names one card. The reply gives PreIndex and EvolutionIndex, an
/// ultimate count, two materials with their counts and the user's medal count.
/// </summary>
public class PacketCardEvolution : PacketBase
{
	public PacketCardEvolution()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.CardEvolution;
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

		public int PreIndex
		{
			get;
			set;
		}
		public int EvolutionIndex
		{
			get;
			set;
		}
		public int UltimateCount
		{
			get;
			set;
		}
        public int Material1
        {
            get;
            set;
        }
        public int Material2
        {
            get;
            set;
        }
        public int Material1_Count
        {
            get;
            set;
        }
        public int Material2_Count
        {
            get;
            set;
        }
		public int UserMedal
		{
			get;
			set;
		}
	}
    #endregion
}
