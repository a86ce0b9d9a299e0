/*
 * Packet for a scout draw. The request sends ScoutIndex, and the reply returns the drawn card data
 * plus the user's gold, diamond and medal values, with gold as a long.
 */
using System.Collections.Generic;

public class PacketScout : PacketBase
{
    public PacketScout()
    {
        sendData = new SendData();
        recvData = new RecvData();
        PacketId = PacketID.Scout;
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
        public int ScoutIndex { get; set; }
    }

    public class RecvData : RecvDataBase
    {
        /// <summary>
        /// Each entry of ScoutCardInfoList is itself a list of ints, while CardIndexList is a flat
        /// list.
        /// </summary>
        public List<List<int>> ScoutCardInfoList { get; set; }
        public List<int> CardIndexList { get; set; }

        public long UserGold { get; set; }
        public int UserDiamond { get; set; }
        public int UserMedal { get; set; }
    }
    #endregion
}
