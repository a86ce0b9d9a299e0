using System.Collections.Generic;

/// <summary>
/// Sends a List&lt;uint&gt; of gift ids and receives GiftInfoList as nested int lists with no named
/// fields. GiftInfo at the end declares a typed set of fields: id, gift and item types, item code,
/// value, count and Created.
/// </summary>
public class PacketGetGiftInfoList : PacketBase
{
	public class SendData : PacketBase.SendDataBase
	{
		public List<uint> GiftIdList;
	}

	public class RecvData : PacketBase.RecvDataBase
	{
		public List<List<int>> GiftInfoList;
	}
	
	public PacketGetGiftInfoList()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.GetGiftInfoList;
	}

	public new SendData Send { get { return this.sendData as SendData; } }
	public new RecvData Recv { get { return this.recvData as RecvData; } }
}

// 选物拆分成对象类
public class GiftInfo
{
	public int GiftId;
	public Type_GiftType GiftType;
	public Type_ItemType ItemType;
	public int ItemCode;
	public int ItemValue;
	public int ItemCount;
	public int Created;
}
