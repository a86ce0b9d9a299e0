/// <summary>
/// Packet with the same shape as PacketSetBlockUser, but for favorites. TargetUserId and an Add
/// flag go out, the reply returns FavoriteUserCount, and the constructor tags it with
/// PacketID.SetFavoriteUser.
/// </summary>
public class PacketSetFavoriteUser : PacketBase
{
    public PacketSetFavoriteUser()
    {
        sendData = new SendData();
        recvData = new RecvData();

        PacketId = PacketID.SetFavoriteUser;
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
		public int FavoriteUserCount;
    }
    #endregion
}
