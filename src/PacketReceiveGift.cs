/*
 * Packet for claiming one gift by GiftId. The constructor pairs a SendData and a RecvData with
 * PacketID.ReceiveGift, and Send and Recv return those bodies typed. The reply reports the user's
 * currency values and the items the gift produced, shaped by the _Present classes below.
 */
using System.Collections.Generic;

public class PacketReceiveGift : PacketBase
{
    public PacketReceiveGift()
    {
        sendData = new SendData();
        recvData = new RecvData();
        PacketId = PacketID.ReceiveGift;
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
        public int GiftId;
    }

    public class RecvData : RecvDataBase
    {
        public int UserGold;
        public int UserDiamond;
        public int UserMedal;
        public int UserGuildStuff;
        public Card_Present Card;
        public List<MonsterList_Present> MonsterList;
        public List<RuneList_Present> RuneList;
        public UpgradeStone_Present UpgradeStone;
        public UltimateBook_Presesnt UltimateBook;
    }

    #endregion
}

/// <summary>
/// These top-level classes only give shape to fields of the reply. Card, UpgradeStone and
/// UltimateBook come as single objects, while monsters and runes come as lists.
/// </summary>
public class Card_Present
{
    public int Index;
    public int Level;
    public int UltimateCount;
}

public class MonsterList_Present
{
    public ulong MonsterId;
    public int Index;
    public int Size;
}

public class RuneList_Present
{
    public ulong RuneId;
    public int Index;
    public int Power;
}

public class UpgradeStone_Present
{
    public int Index;
    public int Count;
}

public class UltimateBook_Presesnt
{
    public int Index;
    public int Count;
}
