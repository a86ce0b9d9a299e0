/// <summary>
/// Guild chat message packet. The request pairs a uint GuildId with the Msg text, in place of the
/// ChatId used by PacketSendChatMsg, and the reply adds no fields to RecvDataBase.
/// </summary>
public class PacketSendGuildChatMsg : PacketBase
{
    public PacketSendGuildChatMsg()
    {
        sendData = new SendData();
        recvData = new RecvData();

        PacketId = PacketID.SendGuildChatMsg;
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
        public uint GuildId;
        public string Msg;
    }

    public class RecvData : RecvDataBase
    {
    
    }
    #endregion
}
