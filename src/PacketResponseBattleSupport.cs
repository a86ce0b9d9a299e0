/// <summary>
/// Packet that answers a support request. The request names TargetUserId and StageIndex, and the
/// reply returns UserBp, ChargeBp and the diamond and medal counts. UserGold comes as a long,
/// unlike the int gold in the gift and restore replies.
/// </summary>
public class PacketResponseBattleSupport : PacketBase
{
    public PacketResponseBattleSupport()
    {
        sendData = new SendData();
        recvData = new RecvData();
        PacketId = PacketID.ResponseBattleSupport;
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
        public int TargetUserId;
        public int StageIndex;
    }

    public class RecvData : RecvDataBase
    {
        public int UserBp;
        public long UserGold;
        public int UserDiamond;
        public int UserMedal;
        public int ChargeBp;
    }

    #endregion
}
