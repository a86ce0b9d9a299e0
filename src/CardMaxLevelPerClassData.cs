/*
 * Table row holding the maximum card level for a class, keyed through Index by the "class" value;
 * SetJson and GetJsonData use the same two keys.
 */
using System;
using System.Collections.Generic;

public class CardMaxLevelPerClassData : BaseData
{
	public CardMaxLevelPerClassData() { }

	public int Class { get { return Index; } set { Index = value; } }
	public int MaxLevel { get; set; }

	public override void SetJson(Dictionary<string, object> json)
	{
		Class		= Convert.ToInt32(json["class"]);
		MaxLevel	= Convert.ToInt32(json["max_level"]);
	}

	public override Dictionary<string, object> GetJsonData()
	{
		Dictionary<string, object> json = new Dictionary<string, object>();
		json.Add("class",		Class);
		json.Add("max_level",	MaxLevel);
		return json;
	}
}
