/// <summary>
/// Packet for continuing a stage. The request adds no fields to SendDataBase, and the reply returns
/// UserDiamond as an int, the only value it carries.
/// </summary>
public class PacketStageContinue : PacketBase
{
    public PacketStageContinue()
    {
        sendData = new SendData();
        recvData = new RecvData();

        PacketId = PacketID.StageContinue;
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
        public int UserDiamond;
    }

    #endregion
}
