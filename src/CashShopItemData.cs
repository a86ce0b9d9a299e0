/*
 * Cash shop product row whose Index is not read from JSON but handed out in load order.
 */
using System;
using System.Collections.Generic;

// 중복되는 인덱스가 없기에, 인덱스를 수기랑 자동증가로 구별할 수 없어서 예약인덱스 개념을 사용한다.
public class CashShopItemData : BaseData
{
	public CashShopItemData() { }

	/// <summary>
	/// Shared by every instance: the first SetJson call gets 0, the next 1, and so on for the life
	/// of the process, so loading the table again keeps counting up.
	/// </summary>
	static int _checkIndex = 0;

	public string ItemId { get; set; }
	public string Cash { get; set; }
	public string Currency { get; set; }
	public int ItemCount { get; set; }
	public string IconName { get; set; }

	public override void SetJson(Dictionary<string, object> json)
	{
		Index		= _checkIndex++;
		ItemId		= Convert.ToString(json["item_id"]);
		Cash		= Convert.ToString(json["cash"]);
		Currency	= Convert.ToString(json["currency"]);
		ItemCount	= Convert.ToInt32(json["item_count"]);
		IconName	= Convert.ToString(json["icon_name"]);
	}

	public override Dictionary<string, object> GetJsonData()
	{
		// Index is not written; loading the result again assigns a new one from the counter.
		Dictionary<string, object> json = new Dictionary<string, object>();
		json.Add("item_id",		ItemId);
		json.Add("cash",		Cash);
		json.Add("currency",	Currency);
		json.Add("item_count",	ItemCount);
		json.Add("icon_name",	IconName);
		return json;
	}
}
