/*
 * Packet that submits the guild's defence monster setup as a list of int lists, tagged with
 * PacketID.SetGuildDefenceMonsterList. Send and Recv expose the typed bodies created in the
 * constructor.
 */
using System.Collections.Generic;

public class PacketSetGuildDefenceMonsters : PacketBase
{
    public PacketSetGuildDefenceMonsters()
    {
        sendData = new SendData();
        recvData = new RecvData();

        PacketId = PacketID.SetGuildDefenceMonsterList;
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
        public List<List<int>> GuildMonsterList;
    }

    public class RecvData : RecvDataBase
    {
        /// <summary>
        /// The reply returns a GuildMonsterList with the same nested int shape as the one the
        /// request sent.
        /// </summary>
        public List<List<int>> GuildMonsterList;
    }
    #endregion

}
