/// <summary>
/// Reports a daily dungeon clear with an empty request. The reply carries the user's gold, level,
/// experience, BP, max BP and guild stuff values.
/// </summary>
public class PacketDailyDungeonClear : PacketBase
{
	public class SendData : PacketBase.SendDataBase
	{
	}

	public class RecvData : PacketBase.RecvDataBase
	{
		/// <summary>
		/// This is a long rather than an int, so gold above int.MaxValue (2,147,483,647) still
		/// fits.
		/// </summary>
		public long UserGold;
		public int UserLevel;
		public int UserExp;
		public int UserBp;
		public int UserMaxBp;
		public int UserGuildStuff;
	}

	public PacketDailyDungeonClear()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.DailyDungeonClear;
	}

	public new SendData Send { get { return this.sendData as SendData; } }
	public new RecvData Recv { get { return this.recvData as RecvData; } }
}
