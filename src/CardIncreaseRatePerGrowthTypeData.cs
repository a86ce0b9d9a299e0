/*
 * Table row giving a growth increase rate per growth type; GrowthType is an alias for Index, so
 * rows are keyed by the "typeindex" value, and SetJson and GetJsonData map the same two keys both
 * ways.
 */
using System;
using System.Collections.Generic;

public class CardIncreaseRatePerGrowthTypeData : BaseData
{
	public CardIncreaseRatePerGrowthTypeData() { }

	public int GrowthType { get { return Index; } set { Index = value; } }
	public float IncreaseRate { get; set; }

	public override void SetJson(Dictionary<string, object> json)
	{
		GrowthType = Convert.ToInt32(json["typeindex"]);
		IncreaseRate = Convert.ToSingle(json["increaseRate"]);
	}

	public override Dictionary<string, object> GetJsonData()
	{
		Dictionary<string, object> json = new Dictionary<string, object>();
		json.Add("typeindex",		GrowthType);
		json.Add("increaseRate",	IncreaseRate);
		return json;
	}
}
