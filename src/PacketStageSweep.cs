/*
 * Packet for sweeping a stage by StageIndex. Its reply repeats the user fields of PacketStageClear
 * except the new monster and rune ids. It adds ChargeBp and UserGp, and it returns drops as
 * DropMonster, DropRune and DropUpgradeStoneList in place of LogDataList.
 */
using System.Collections.Generic;

public class PacketStageSweep : PacketBase
{
    public PacketStageSweep()
    {
        sendData = new SendData();
        recvData = new RecvData();

        PacketId = PacketID.StageSweep;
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
        public int StageIndex;
    }

    public class RecvData : RecvDataBase
    {
        public long UserGold { get; set; }

        public int UserLevel { get; set; }

        public int UserExp { get; set; }

        public int UserBp { get; set; }

        public int UserMaxBp { get; set; }

        public int ChargeBp { get; set; }

        //보호 스킬 발동으로 쓰는 유저 골드
        public int UserGp { get; set; }

        public int UserGuildStuff { get; set; }

        /// <summary>
        /// DropMonster and DropRune are flat int lists, while DropUpgradeStoneList holds one int
        /// list for each entry.
        /// </summary>
        public List<int> DropMonster { get; set; }

        public List<int> DropRune { get; set; }

        public List<List<int>> DropUpgradeStoneList { get; set; }
    }

    #endregion
}
