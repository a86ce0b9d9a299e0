using System.Collections.Generic;

/// <summary>
/// Requests the favorite list with an empty body under PacketID.GetFavoriteUserList. The reply's
/// FavoriteUserList is a List&lt;int&gt; that the constructor leaves null.
/// </summary>
public class PacketGetFavoriteUserList : PacketBase
{
	public class SendData : PacketBase.SendDataBase
	{
	}

	public class RecvData : PacketBase.RecvDataBase
	{
	 	public List<int> FavoriteUserList;
	}

	public PacketGetFavoriteUserList()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.GetFavoriteUserList;
	}

	public new SendData Send { get { return this.sendData as SendData; } }
	public new RecvData Recv { get { return this.recvData as RecvData; } }
}
