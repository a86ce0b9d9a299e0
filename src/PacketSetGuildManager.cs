/// <summary>
/// Packet naming a guild manager by the int ManagerId, with a reply that adds no fields. Send and
/// Recv cast the base fields with as, so each yields null if those fields hold another type.
/// </summary>
public class PacketSetGuildManager : PacketBase
{
    public PacketSetGuildManager()
    {
        sendData = new SendData();
        recvData = new RecvData();
        PacketId = PacketID.SetGuildManager;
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
        public int ManagerId;
    }

    public class RecvData : RecvDataBase
    {
    }
    #endregion
}
