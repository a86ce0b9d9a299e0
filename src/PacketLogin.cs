/*
 * Sends UUID and AuthToken and receives the user's starting state, which includes a Consts int
 * list, a UserData record, attendance, month and year values, and the time as a string.
 */
using System.Collections.Generic;

public class PacketLogin : PacketBase
{
	public PacketLogin()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.Login;
	}

	public new SendData Send { get { return sendData as SendData; } }
	public new RecvData Recv { get { return recvData as RecvData; } }

	public class SendData : PacketBase.SendDataBase
	{
		public string UUID { get; set; }
		public string AuthToken { get; set; }
	}

	public class RecvData : PacketBase.RecvDataBase
	{
		/// <summary>
		/// This is a plain field with no initializer, unlike its neighbours, so it is null until a
		/// reply fills it.
		/// </summary>
		public List<int> Consts;

		public UserData UserInfo { get; set; }
		/// <summary>
		/// This is a uint property that shares its name with the UserData type used by UserInfo
		/// just above.
		/// </summary>
		public uint UserData { get; set; }
		public int Attend { get; set; }
		public int Month { get; set; }
		public int Year { get; set; }
		/// <summary>
		/// The time arrives as a string, so it must be parsed before any arithmetic.
		/// </summary>
		public string Now { get; set; }
	}
}
