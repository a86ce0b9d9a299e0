/*
 * Holds the chat filter word list; SetJson needs "list" to be a string array, and GetJsonData
 * writes the list object back under the same key.
 */
using System.Collections.Generic;

public class ChatFilterData : BaseData
{
	public ChatFilterData() { }

	// 서버에서 리스트로 넘어오기에 배열형태로 보관한다.
	public List<string> ChatFilter { get; set; }

	public override void SetJson(Dictionary<string, object> json)
	{
		ChatFilter = new List<string>((string[])json["list"]);
	}

	public override Dictionary<string, object> GetJsonData()
	{
		Dictionary<string, object> json = new Dictionary<string, object>();
		json.Add("list",	ChatFilter);
		return json;
	}
}
