/*
 * CardStore packet. The constructor installs the typed send and receive objects, Send and Recv
 * cast them back, and the reply reports the user's gold.
 */
using UnityEngine;

public class PacketStoreCard : PacketBase
{
	public PacketStoreCard()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.CardStore;
	}

	 new public SendData Send
	{
		get { return sendData as SendData; }
	}

	 new public RecvData Recv
	{
		get { return recvData as RecvData; }
	}
	
	public class SendData : SendDataBase
	{
		public int CardIndex = 0;		// 캐릭터 인덱스(구매하고자 하는 카드의 ID를 보낸다)
	}

	public class RecvData : RecvDataBase
	{
		public int UserGold = 0;
	}
}
