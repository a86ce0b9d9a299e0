/*
 * Packet for selling runes. The request carries a list of ulong rune ids, and the reply returns
 * the new UserGold as a long together with EarnedGold as an int.
 */
using System.Collections.Generic;

public class PacketRuneSell : PacketBase
{
    public PacketRuneSell()
    {
        sendData = new SendData();
        recvData = new RecvData();

        PacketId = PacketID.RuneSell;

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
        public List<ulong> RuneIdList { get; set; }
    }

    public class RecvData : RecvDataBase
    {
        public long UserGold { get; set; }

        public int EarnedGold { get; set; }
    }
    #endregion

}
