/*
 * Base for packets. Subclasses set PacketId and the concrete send and receive objects. Send data
 * is serialized to JSON, and a reply is deserialized into the runtime type of the existing receive
 * object, so that object must be set first.
 */
using JsonFx.Json;

public class PacketBase
{
	public PacketID PacketId
	{
		get;
		protected set;
	}

	protected SendDataBase sendData;
	protected RecvDataBase recvData;
	
	public SendDataBase SendBase
	{
		get { return sendData; }
	}

	public RecvDataBase RecvBase
	{
		get { return recvData; }
	}

	// 패킷 send data쪽을 Json형식으로 만든다.
	public string GetSendDataJson()
	{
		return JsonWriter.Serialize(sendData);
	}

	// 패킷 받는 쪽 Json형식으로 받은 값을 넣어준다.
	public virtual void SetRecvData(string json)
	{
		recvData = JsonReader.Deserialize(json, recvData.GetType()) as RecvDataBase;
	}

	public class SendDataBase
	{
		public int UserId
		{
			// Always returns the current user id, so serialized send data carries it; the empty
			// setter discards assigned values.
			get { return Singleton<UserManager>.Instance.UserId; }
			set
			{
				
			}
		}
	}

	public class RecvDataBase
	{
		public int Result { get; set; }
	}
}
