/// <summary>
/// Packet that sets a leader card for a chat. The request sends ChatId and LeaderCard as int
/// properties, while the chat payloads in PacketRecvMsg carry LeaderCard as a uint. The reply adds
/// no fields.
/// </summary>
public class PacketSetChatUserLeaderCard : PacketBase
{
    public PacketSetChatUserLeaderCard()
    {
        sendData = new SendData();
        recvData = new RecvData();

        PacketId = PacketID.SetChatUserLeaderCard;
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
        public int ChatId { get; set; }

        public int LeaderCard { get; set; }
    }

    public class RecvData : RecvDataBase
    {

    }
    #endregion
}
