/*
 * Packet that submits the guild's shared monsters as a list of ulong monster ids, the same id type
 * MonsterList_Present uses. The reply class adds no fields to RecvDataBase.
 */
using System.Collections.Generic;

public class PacketSetGuildShareMonster : PacketBase
{
    public PacketSetGuildShareMonster()
    {
        sendData = new SendData();
        recvData = new RecvData();

        PacketId = PacketID.SetGuildShareMonsterList;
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
        public List<ulong> MonsterIdList;
    }

    public class RecvData : RecvDataBase
    {
        
    }
    #endregion

}
