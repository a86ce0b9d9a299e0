/// <summary>
/// Packet for upgrading one rune with upgrade stones. The request sends RuneId and
/// UpgradeStoneCount as ints. The reply returns RuneId as a ulong, together with RunePowerLevel,
/// RunePower, UpgradeStoneCount and UpgradeStoneIndex. Because the two RuneId properties differ in
/// type, a caller comparing them has to cast explicitly.
/// </summary>
public class PacketRuneUpgrade : PacketBase
{
    public PacketRuneUpgrade()
    {
        sendData = new SendData();
        recvData = new RecvData();

        PacketId = PacketID.RuneUpgrade;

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
        public int RuneId
        {
            get; set;
        }

        public int UpgradeStoneCount
        {
            get; set;
        }
    }

    public class RecvData : RecvDataBase
    {
        public ulong RuneId
        {
            get; set;
        }

        public int RunePowerLevel
        {
            get; set;
        }

        public int RunePower
        {
            get; set;
        }
        public int UpgradeStoneCount
        {
            get;set;
        }
        public int UpgradeStoneIndex
        {
            get;set;
        }

    }

    #endregion
}
