/// <summary>
/// Guild counterpart of PacketSendChatBattleSupport. The request identifies its target by a uint
/// GuildId in place of a ChatId, and the reply class adds no fields to RecvDataBase.
/// </summary>
public class PacketSendGuildChatBattleSupport : PacketBase
{
    public PacketSendGuildChatBattleSupport()
    {
        sendData = new SendData();
        recvData = new RecvData();

        PacketId = PacketID.SendGuildChatBattleSupport;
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
    }

    public class RecvData : RecvDataBase
    {

    }
    #endregion
}
