using System.Collections.Generic;

/// <summary>
/// Requests with an empty body and receives CardBookList as a list of PetBookList entries, each
/// holding Index, Level and UltimateCount. The constructor installs both bodies before Send and
/// Recv cast them.
/// </summary>
public class PacketGetPetBookList : PacketBase
{
	public class SendData : PacketBase.SendDataBase
	{
	}

	public class RecvData : PacketBase.RecvDataBase
	{
		public List<PetBookList> CardBookList;
	}

	public PacketGetPetBookList()
	{
		sendData = new SendData();
		recvData = new RecvData();
	}

	public new SendData Send { get { return this.sendData as SendData; } }
	public new RecvData Recv { get { return this.recvData as RecvData; } }
}

public class PetBookList
{
    public int Index;
	public int Level;
	public int UltimateCount;
}
