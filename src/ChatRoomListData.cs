/*
 * Chat room id list for one server, given an Index in load order by a static counter.
 */
using System;
using System.Collections.Generic;

public class ChatRoomListData : BaseData
{
	public ChatRoomListData() { }

	static int _roomindex = 0;

	public string ServerName;

	public List<int> ChatRoomList { get; set; }

	public override void SetJson(Dictionary<string, object> json)
	{
		// The shared counter is incremented before use, so the first row loaded gets Index 1.
		Index = _roomindex = _roomindex + 1;
		ServerName	= Convert.ToString(json["server"]);

		int[] _array = json["list"] as int[];

		// A missing, non-int[] or empty "list" leaves ChatRoomList unassigned, which is null on a
		// new instance.
		if(_array != null && 0 < _array.Length)
		{
			
			ChatRoomList = new List<int>(_array);
		}
	}

	public override Dictionary<string, object> GetJsonData()
	{
		Dictionary<string, object> json = new Dictionary<string, object>();
		json.Add("server",	ServerName);
		json.Add("list",	ChatRoomList);
		return json;
	}
}
