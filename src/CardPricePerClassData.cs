/*
 * Table row holding a price per card class, keyed through Index by the "class" value, with
 * matching keys in SetJson and GetJsonData.
 */
using System;
using System.Collections.Generic;

public class CardPricePerClassData : BaseData
{
	public CardPricePerClassData() { }

	public int Class { get { return Index; } set { Index = value; } }
	public int Price { get; set; }

	public override void SetJson(Dictionary<string, object> json)
	{
		Class	= Convert.ToInt32(json["class"]);
		Price	= Convert.ToInt32(json["price"]);
	}

	public override Dictionary<string, object> GetJsonData()
	{
		Dictionary<string, object> json = new Dictionary<string, object>();
		json.Add("class",	Class);
		json.Add("price",	Price);
		return json;
	}
}
