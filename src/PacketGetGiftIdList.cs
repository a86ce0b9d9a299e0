using System.Collections.Generic;

/// <summary>
/// Sends LastGiftId and gets back GiftIdList alongside ItemTypeList, both List&lt;int&gt;, plus
/// CountPerPage, under PacketID.GetGiftIdList.
/// </summary>
public class PacketGetGiftIdList : PacketBase
{
	public class SendData : PacketBase.SendDataBase
	{
		/// <summary>
		/// This is an int, while PacketGetGiftInfoList sends ids as uint, so int ids need a
		/// conversion before being sent there.
		/// </summary>
		public int LastGiftId;
	}

	public class RecvData : PacketBase.RecvDataBase
	{
		public List<int> GiftIdList;
		public List<int> ItemTypeList;
		public int CountPerPage;
	}

	public PacketGetGiftIdList()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.GetGiftIdList;
	}

	public new SendData Send { get { return this.sendData as SendData; } }
	public new RecvData Recv { get { return this.recvData as RecvData; } }
}
