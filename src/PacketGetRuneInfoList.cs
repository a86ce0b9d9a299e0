/*
 * Request and reply for rune data: the request carries RuneIdList and the reply returns
 * RuneInfoList as nested ulong lists. The constructor creates both payloads and sets the packet
 * id.
 */
using System.Collections.Generic;
using UnityEngine;

public class PacketGetRuneInfoList : PacketBase
{
	public PacketGetRuneInfoList()
	{
		sendData = new SendData();
		recvData = new RecvData();
		PacketId = PacketID.GetRuneInfoList;
	}
	
	/// <summary>
	/// These are typed views of the stored payloads. The as cast yields null if sendData or
	/// recvData is reassigned to an object of another type.
	/// </summary>
	public new SendData	Send { get { return sendData as SendData; } }
	public new RecvData	Recv { get { return recvData as RecvData; } }
	
	public class SendData : PacketBase.SendDataBase
	{
		public List<ulong> RuneIdList = null; 
	}

	public class RecvData : PacketBase.RecvDataBase
	{
		public List<List<ulong>> RuneInfoList = null; 
	}
}
