/// <summary>
/// Packet for sending a chat message. The request holds ChatId and the Msg text, and the reply
/// defines no fields beyond RecvDataBase, like the guild version in PacketSendGuildChatMsg.
/// </summary>
public class PacketSendChatMsg : PacketBase
{
    public PacketSendChatMsg()
    {
        sendData = new SendData();
        recvData = new RecvData();

        PacketId = PacketID.SendChatMsg;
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
        public int ChatId;
        public string Msg;
    }

    public class RecvData : RecvDataBase
    {

    }
    #endregion
}
