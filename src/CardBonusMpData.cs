/*
 * Table row keyed by class through Index that lists bonus MP per ultimate count; SetJson needs
 * "bonus_mp_per_ultimate" to arrive exactly as an int array, since it is cast directly.
 */
using System;
using System.Collections.Generic;

public class CardBonusMpData : BaseData
{
	public CardBonusMpData() { }

	public int Class { get { return Index; } set { Index = value; } }
	public List<int> BonusMpPerUltimate { get; set; }

	public override void SetJson(Dictionary<string, object> json)
	{
		Class = Convert.ToInt32(json["class"]);
		BonusMpPerUltimate = new List<int>((int[])json["bonus_mp_per_ultimate"]);
	}

	public override Dictionary<string, object> GetJsonData()
	{
		Dictionary<string, object> json = new Dictionary<string, object>();
		json.Add("class",				Class);
		json.Add("bonus_mp_per_ultimate",	BonusMpPerUltimate);
		return json;
	}
}
