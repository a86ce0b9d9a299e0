/*
 * Packet reporting a cleared stage. The request adds no fields to SendDataBase. The reply carries
 * the user's gold, level, exp, BP, max BP and guild stuff, the ids of a new monster and a new
 * rune, and a LogDataList of int lists.
 */
using System.Collections.Generic;

public class PacketStageClear : PacketBase
{
    public PacketStageClear()
    {
        sendData = new SendData();
        recvData = new RecvData();

        PacketId = PacketID.StageClear;
    }

    /// <summary>
    /// Public constants named after LogDataList. ItemType is 1 and ItemCode is 2, and
    /// LogDataList_Percent has no initializer, so it holds 0, the default for a static int.
    /// </summary>
    public static readonly int LogDataList_ItemType = 1;
    public static readonly int LogDataList_ItemCode = 2;
    public static readonly int LogDataList_Percent;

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
        public long UserGold { get; set; }

        public int UserLevel { get; set; }

        public int UserExp { get; set; }

        public int UserBp { get; set; }

        public int UserMaxBp { get; set; }

        public int UserGuildStuff { get; set; }

        public ulong NewMonsterId { get; set; }

        public ulong NewRuneId { get; set; }

        public List<List<int>> LogDataList { get; set; }
    }
    #endregion
}
