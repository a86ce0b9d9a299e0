/// <summary>
/// Requests event dungeons with an empty body. The reply is a jagged int array whose rows are read
/// through the two column constants at the end.
/// </summary>
public class PacketGetEventDungeonList : PacketBase
{
	public class SendData : PacketBase.SendDataBase
	{
	}

	public class RecvData : PacketBase.RecvDataBase
	{
		public int[][] EventDungeonList;
	}

	public PacketGetEventDungeonList()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.GetEventDungeonList;
	}

	public new SendData Send { get { return this.sendData as SendData; } }
	public new RecvData Recv { get { return this.recvData as RecvData; } }

	/// <summary>
	/// Column positions in each EventDungeonList row: row[EventDungeonList_EventId] is element 0
	/// and row[EventDungeonList_StageLevelIndex] is element 1. A row shorter than two elements
	/// throws IndexOutOfRangeException when read this way.
	/// </summary>
	public static readonly int EventDungeonList_EventId = 0;
	public static readonly int EventDungeonList_StageLevelIndex = 1;
}
