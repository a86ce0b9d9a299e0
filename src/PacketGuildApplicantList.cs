/*
 * Sends a request with no fields and receives a list of ApplicantData_Client rows, each holding a
 * user id, name, level, last login and leader card.
 */
using System.Collections.Generic;

public class PacketGuildApplicantList : PacketBase
{
	public PacketGuildApplicantList()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.GetGuildJoinList;
	}

	public new SendData Send { get { return sendData as SendData; } }
	public new RecvData Recv { get { return recvData as RecvData; } }

	public class SendData : PacketBase.SendDataBase
	{
	}

	public class RecvData : PacketBase.RecvDataBase
	{
		/// <summary>
		/// This is an auto-property with no initializer, so it is null until assigned. Callers
		/// should check it before iterating.
		/// </summary>
		public List<ApplicantData_Client> GuildJoinList { get; set; }
	}

	public class ApplicantData_Client
	{
		public int UserId = 0;
		public string Name = null;
		public int Level = 0;
		public int LastLogin = 0;
		public uint LeaderCard = 0;
	}
}
