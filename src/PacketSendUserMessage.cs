/// <summary>
/// Packet for a direct message to another user. The request holds TargetUserId and the Message
/// text, the reply adds nothing to RecvDataBase, and the packet is tagged with
/// PacketID.SendUserMessage.
/// </summary>
public class PacketSendUserMessage : PacketBase
{
    public PacketSendUserMessage()
    {
        sendData = new SendData();
        recvData = new RecvData();

        PacketId = PacketID.SendUserMessage;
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
		public string Message;
    }

    public class RecvData : RecvDataBase
    {

    }
    #endregion
}
