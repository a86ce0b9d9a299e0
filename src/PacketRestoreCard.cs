/// <summary>
/// Packet for restoring a card. The request sends CardIndex, and the reply echoes CardIndex with
/// its CardLevel and UltimateCount, the same trio Card_Present carries, plus the resulting UserGold
/// as an int.
/// </summary>
public class PacketRestoreCard : PacketBase
{
    public PacketRestoreCard()
    {
        sendData = new SendData();
        recvData = new RecvData();
        PacketId = PacketID.CardRestore;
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
        public int CardIndex;
    }

    public class RecvData : RecvDataBase
    {
        public int CardIndex;
        public int CardLevel;
        public int UltimateCount;
        public int UserGold;
    }

    #endregion
}
