/// <summary>
/// Packet that chooses the user's leader card by CardIndex, an int property, tagged with
/// PacketID.SetLeaderCard. The reply class adds no fields to RecvDataBase.
/// </summary>
public class PacketSetLeaderCard : PacketBase
{
    public PacketSetLeaderCard()
    {
        sendData = new SendData();
        recvData = new RecvData();

        PacketId = PacketID.SetLeaderCard;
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
        public int CardIndex { get; set; }
    }

    public class RecvData : RecvDataBase
    {

    }
    #endregion
}
