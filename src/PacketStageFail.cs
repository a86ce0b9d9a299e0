/// <summary>
/// Packet tagged with PacketID.StageFail whose SendData and RecvData bodies are both empty, so it
/// carries only what the base classes define.
/// </summary>
public class PacketStageFail : PacketBase
{
    public PacketStageFail()
    {
        sendData = new SendData();
        recvData = new RecvData();

        PacketId = PacketID.StageFail;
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
    }

    public class RecvData : RecvDataBase
    {

    }

    #endregion
}
