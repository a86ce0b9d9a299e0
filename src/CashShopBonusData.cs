/*
 * Cash shop bonus row with a type, start and end date strings kept as text, and a map from bonus
 * currency name to rate.
 */
using System;
using System.Collections.Generic;

public class CashShopBonusData : BaseData
{
	public CashShopBonusData() { }

	public int Type { get; set; }
	public string StartDate { get; set; }
	public string EndDate { get; set; }
	/// <summary>
	/// 보너스 화폐명, 적용률
	/// </summary>
	public Dictionary<string, int> BonusList { get; set; }

	public override void SetJson(Dictionary<string, object> json)
	{
		Index		= Convert.ToInt32(json["index"]);
		Type		= Convert.ToInt32(json["type"]);
		StartDate	= Convert.ToString(json["start_date"]);
		EndDate		= Convert.ToString(json["end_date"]);

		BonusList = new Dictionary<string, int>();
		// "bonus_list" must arrive as an array of [name, rate] object pairs; a repeated name makes
		// Dictionary.Add throw, and elements past the first two in a pair are ignored.
		Object[][] arrayObj = (Object[][])json["bonus_list"];
		for(int i = 0; i < arrayObj.Length; i++)
			BonusList.Add(arrayObj[i][0].ToString(), Convert.ToInt32(arrayObj[i][1]));
	}

	public override Dictionary<string, object> GetJsonData()
	{
		Dictionary<string, object> json = new Dictionary<string, object>();
		json.Add("index",				Index);
		json.Add("type",				Type);
		json.Add("start_date",			StartDate);
		json.Add("end_date",			EndDate);

		// Writes the map back as a list of two-element lists in dictionary enumeration order, the
		// same pair shape SetJson reads.
		List<List<object>> bonusList = new List<List<object>>();
		System.Collections.Generic.Dictionary<string, int>.Enumerator enumtor = BonusList.GetEnumerator();
		while(enumtor.MoveNext())
		{
			List<object> objs = new List<object>();
			objs.Add(enumtor.Current.Key);
			objs.Add(enumtor.Current.Value);

			bonusList.Add(objs);
		}
		json.Add("bonus_list",			bonusList);
		return json;
	}
}
