/// <summary>
/// Packet for the monthly card reward. The request body adds no fields to SendDataBase, and the
/// reply returns UserDiamond together with LastMc and ExpireMc, kept as unparsed strings.
/// </summary>
public class PacketReceiveMonthlyCard : PacketBase
{
    public PacketReceiveMonthlyCard()
    {
        sendData = new SendData();
        recvData = new RecvData();
        PacketId = PacketID.ReceiveMonthlyCard;
    }

    #region SendData / RecvData

    public SendData Send
    {
        get { return sendData as SendData; }
    }

    public RecvData Recv
    {
        get { return recvData as RecvData; }
    }

    public class SendData : SendDataBase
    {
    }

    public class RecvData : RecvDataBase
    {
        public int UserDiamond;
        public string LastMc;
        public string ExpireMc;
    }

    #endregion
}
