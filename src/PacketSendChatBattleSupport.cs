/// <summary>
/// Packet whose request carries only a ChatId and whose reply adds no fields to RecvDataBase. The
/// constructor tags it with PacketID.SendChatBattleSupport.
/// </summary>
public class PacketSendChatBattleSupport : PacketBase
{
    public PacketSendChatBattleSupport()
    {
        sendData = new SendData();
        recvData = new RecvData();

        PacketId = PacketID.SendChatBattleSupport;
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
    }

    public class RecvData : RecvDataBase
    {

    }
    #endregion
}
