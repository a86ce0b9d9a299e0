/// <summary>
/// Packet that sends a guild Memo string, with a reply body that adds no fields to RecvDataBase. It
/// is tagged with PacketID.SetGuildMemo.
/// </summary>
public class PacketSetGuildMemo : PacketBase
{
    public PacketSetGuildMemo()
    {
        recvData = new RecvData();
        sendData = new SendData();
        PacketId = PacketID.SetGuildMemo;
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
        public string Memo;
    }

    public class RecvData : RecvDataBase
    {
    }
    #endregion
}
