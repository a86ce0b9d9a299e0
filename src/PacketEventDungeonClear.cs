/// <summary>
/// Reports an event dungeon clear with an empty request. The reply holds the same user values as
/// the daily dungeon clear, plus NewMonsterId and NewRuneId as ulong ids.
/// </summary>
public class PacketEventDungeonClear : PacketBase
{
	public class SendData : PacketBase.SendDataBase
	{
	}

	public class RecvData : PacketBase.RecvDataBase
	{
		public long UserGold;
		public int UserLevel;
		public int UserExp;
		public int UserBp;
		public int UserMaxBp;
		public int UserGuildStuff;
		public ulong NewMonsterId;
		public ulong NewRuneId;
		
	}

	public PacketEventDungeonClear()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.EventDungeonClear;
	}

	public new SendData Send { get { return this.sendData as SendData; } }
	public new RecvData Recv { get { return this.recvData as RecvData; } }
}
