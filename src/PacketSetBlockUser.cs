/// <summary>
/// Packet that changes the block state of one user. The request sends TargetUserId with the Add
/// flag choosing between adding and removing, and the reply returns BlockUserCount as an int.
/// </summary>
public class PacketSetBlockUser : PacketBase
{
    public PacketSetBlockUser()
    {
        sendData = new SendData();
        recvData = new RecvData();

        PacketId = PacketID.SetBlockUser;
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
		public bool Add;
    }

    public class RecvData : RecvDataBase
    {
		public int BlockUserCount;
    }
    #endregion
}
