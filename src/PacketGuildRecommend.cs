/*
 * Sends a request with no fields and receives only uint guild ids. Guild details come from other
 * packets such as PacketGuildInfo, which takes a uint GuildId.
 */
using System.Collections.Generic;

public class PacketGuildRecommend : PacketBase
{
	public PacketGuildRecommend()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.GetRecommendGuildList;
	}

	public new SendData Send { get { return sendData as SendData; } }
	public new RecvData Recv { get { return recvData as RecvData; } }

	public class SendData : PacketBase.SendDataBase
	{
	}

	public class RecvData : PacketBase.RecvDataBase
	{
		/// <summary>
		/// This is an auto-property with no initializer, so it is null until a reply sets it.
		/// </summary>
		public List<uint> GuildIdList { get; set; }
	}
}
