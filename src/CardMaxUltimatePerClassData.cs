/*
 * Table row holding the highest ultimate count a card of a class may reach; CardData reads it by
 * class for MaxUltimate, IsMaxUltimate and Ultimate.
 */
using System;
using System.Collections.Generic;

public class CardMaxUltimatePerClassData : BaseData
{
	public CardMaxUltimatePerClassData() { }

	public int Class { get { return Index; } set { Index = value; } }
	public int MaxUltimate { get; set; }

	public override void SetJson(Dictionary<string, object> json)
	{
		Class		= Convert.ToInt32(json["class"]);
		MaxUltimate	= Convert.ToInt32(json["max_ultimate"]);
	}

	public override Dictionary<string, object> GetJsonData()
	{
		Dictionary<string, object> json = new Dictionary<string, object>();
		json.Add("class",		Class);
		json.Add("max_ultimate",	MaxUltimate);
		return json;
	}
}
