/*
 * Table row with three summon costs for a card class, keyed through Index; CardData.SummonMp picks
 * Low, Normal or High by the card's growth type, with Medium mapped to Normal.
 */
using System;
using System.Collections.Generic;

public class CardSummonCostData : BaseData
{
	public CardSummonCostData() { }

	public int Class { get { return Index; } set { Index = value; } }
	public int Low { get; set; }
	public int Normal { get; set; }
	public int High { get; set; }

	public override void SetJson(Dictionary<string, object> json)
	{
		Class		= Convert.ToInt32(json["class"]);
		Low		= Convert.ToInt32(json["low"]);
		Normal	= Convert.ToInt32(json["normal"]);
		High	= Convert.ToInt32(json["high"]);
	}

	public override Dictionary<string, object> GetJsonData()
	{
		Dictionary<string, object> json = new Dictionary<string, object>();
		json.Add("class",	Class);
		json.Add("low",		Low);
		json.Add("normal",	Normal);
		json.Add("high",	High);
		return json;
	}
}
