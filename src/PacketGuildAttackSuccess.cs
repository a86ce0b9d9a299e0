public class PacketGuildAttackSuccess : PacketBase
{
	public PacketGuildAttackSuccess()
	{
		sendData = new SendData();
		recvData = new RecvData();
		
		PacketId = PacketID.GuildAttackSuccess;
	}

	public new SendData Send { get { return sendData as SendData; } }
	public new RecvData Recv { get { return recvData as RecvData; } }

	public class SendData : PacketBase.SendDataBase
	{
		/// <summary>
		/// The client sends back the name it received in PacketGuildAttackStart.
		/// </summary>
		public string EnemyGuildName = null;								// 상대 길드 이름
	}

	public class RecvData : PacketBase.RecvDataBase
	{
		/// <summary>
		/// Every field here is a total after the battle, not a difference.
		/// </summary>
		public long UserGold = 0;											// 변경된 유저 보유 골드
		public int UserLevel = 0;											// 변경된 유저 레벨
		public int UserExp = 0;												// 변경된 유저 경험치
		public int UserBp = 0;												// 변경된 유저 BP
		public int UserMaxBp = 0;											// 변경된 유저 최대 BP
		public int UserCp = 0;												// 변경된 유저 CP
		public int GuildCp = 0;												// 변경된 유저 길드 CP
	}
}
