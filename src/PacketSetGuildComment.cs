/// <summary>
/// Packet that sends a guild Comment string, and its reply class adds no fields to RecvDataBase.
/// PacketSetUserComment uses the same request shape for the user's comment.
/// </summary>
public class PacketSetGuildComment : PacketBase
{
    public PacketSetGuildComment()
    {
        sendData = new SendData();
        recvData = new RecvData();
        PacketId = PacketID.SetGuildComment;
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
        public string Comment;
    }

    public class RecvData : RecvDataBase
    {
    }
    #endregion
}
