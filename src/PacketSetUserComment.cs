/// <summary>
/// Packet that sends the user's Comment string, tagged with PacketID.SetUserComment. The reply
/// class adds no fields to RecvDataBase.
/// </summary>
public class PacketSetUserComment : PacketBase
{
    public PacketSetUserComment()
    {
        sendData = new SendData();
        recvData = new RecvData();

        PacketId = PacketID.SetUserComment;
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
