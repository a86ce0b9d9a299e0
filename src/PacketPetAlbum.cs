/*
 * Request and response pair for the monster book list. The request carries LastMonsterBookIndex,
 * and the reply returns a flat list of ints along with CountPerPage.
 */
using System.Collections.Generic;

public class PacketPetAlbum : PacketBase
{
    public PacketPetAlbum()
    {
        sendData = new SendData();
        recvData = new RecvData();
        PacketId = PacketID.GetMonsterBookList;
    }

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
        public int LastMonsterBookIndex;
    }

    public class RecvData : RecvDataBase
    {
        public List<int> MonsterBookList;
        public int CountPerPage;
    }
}
