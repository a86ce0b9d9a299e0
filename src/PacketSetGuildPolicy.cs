/// <summary>
/// Packet that sets the guild Policy as a plain int code, tagged with PacketID.SetGuildPolicy. The
/// reply class adds no fields to RecvDataBase.
/// </summary>
public class PacketSetGuildPolicy : PacketBase
{
    public PacketSetGuildPolicy()
    {
        sendData = new SendData();
        recvData = new RecvData();
        PacketId = PacketID.SetGuildPolicy;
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
        public int Policy;
    }

    public class RecvData : RecvDataBase
    {
        
    }
    #endregion
}
