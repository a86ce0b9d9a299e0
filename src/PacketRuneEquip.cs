/*
 * Packet for equipping runes on a card. The request sends CardIndex and a list of rune ids, and
 * the reply returns the same two properties with the same types.
 */
using System.Collections.Generic;

public class PacketRuneEquip : PacketBase
{
    public PacketRuneEquip()
    {
        sendData = new SendData();
        recvData = new RecvData();

        PacketId = PacketID.RuneEquip;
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
        public int CardIndex { get; set; }

        /// <summary>
        /// Rune ids here are ulong, the same type as RuneList_Present.RuneId.
        /// </summary>
        public List<ulong> RuneIdList { get; set; }
    }

    public class RecvData : RecvDataBase
    {
        public int CardIndex { get; set; }

        public List<ulong> RuneIdList { get; set; }
    }

    #endregion
}
