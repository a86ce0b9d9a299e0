/*
 * Table row per level, keyed through Index by "lv", holding the gold needed for that level and an
 * accumulated total stored separately as "acc_need_gold"; nothing here computes the total from the
 * per-level values.
 */
using System;
using System.Collections.Generic;

public class CardUpgradeNeedGoldData : BaseData
{
	public CardUpgradeNeedGoldData() { }

	public int Level { get { return Index; } set { Index = value; } }
	public int NeedGold { get; set; }
	public int AccNeedGold { get; set; }

	public override void SetJson(Dictionary<string, object> json)
	{
		Level			= Convert.ToInt32(json["lv"]);
		NeedGold		= Convert.ToInt32(json["need_gold"]);
		AccNeedGold		= Convert.ToInt32(json["acc_need_gold"]);
	}

	public override Dictionary<string, object> GetJsonData()
	{
		Dictionary<string, object> json = new Dictionary<string, object>();
		json.Add("lv",				Level);
		json.Add("need_gold",		NeedGold);
		json.Add("acc_need_gold",	AccNeedGold);
		return json;
	}
}
