public class PacketGuildPray : PacketBase
{
	public PacketGuildPray()
	{
		sendData = new SendData();
		recvData = new RecvData();
		// The packet id is GuildPrayer even though the class is named Pray.
		PacketId = PacketID.GuildPrayer;
	}

	public new SendData Send { get { return sendData as SendData; } }
	public new RecvData Recv { get { return recvData as RecvData; } }

	public class SendData : PacketBase.SendDataBase
	{
	}

	public class RecvData : PacketBase.RecvDataBase
	{
		public int UserGp = 0;                                              // 변경된 봄 이벤트 포인트
		public int UserCp = 0;                                              // 변경된 유저 CP
        public int GuildCp = 0;                                             // 변경된 길드 CP
        public int PrayerCount = 0;                                         // 변경된 기원 횟수
        /// <summary>
        /// An int timestamp, and its unit is not given here.
        /// </summary>
        public int PrayerExpire = 0;                                        // 변경된 기원 만료 시간
        public int ComboCount = 0;                                          // 변경된 콤보 수
	}
}
