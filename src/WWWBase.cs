/*
 * Base for web requests. Subclasses set Url and the concrete send and receive objects.
 * GetSendDataUrl turns the send object's JSON fields into an escaped query string, and SetRecvData
 * fills a new receive object of the same type from the reply.
 */
using System.Collections.Generic;
using JsonFx.Json;

public class WWWBase
{
	public string Url
	{
		get;
		protected set;
	}

	public bool Error = false;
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

	public string GetSendDataUrl()
	{
		string param = string.Empty;
		
		// Example: UUID "a b" on login.php gives "/login.php?UUID=a%20b"; with no fields the
		// result is just "/" + Url.
		Dictionary<string, object> dict = JsonReader.Deserialize(JsonWriter.Serialize(sendData)) as Dictionary<string, object>;
		if(null != dict)
		{
			int nLoop = 0;
			foreach(var iter in dict)
			{
				if(0 == nLoop)
					param += "?";
				else
					param += "&";
				param += System.Uri.EscapeDataString(iter.Key.ToString());
				param += "=";
				param += System.Uri.EscapeDataString(iter.Value.ToString());

				++nLoop;
			}
		}

		return "/" + Url + param;
	}
	
	public virtual void SetRecvData(string json)
    {
		recvData = JsonReader.Deserialize(json, recvData.GetType()) as RecvDataBase;
    }
	
	public class SendDataBase
	{
	}

	public class RecvDataBase
	{
		public int Result { get; set; }
	}
}
