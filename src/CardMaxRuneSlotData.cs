/*
 * Table row keyed by ultimate count through Index that stores rune slot counts for card classes 1
 * to 5 in a five-element array.
 */
using System;
using System.Collections.Generic;

public class CardMaxRuneSlotData : BaseData
{
	public CardMaxRuneSlotData() { }

	public int UltimateCount { get { return Index; } set { Index = value; } }

	int[] _slotCount = new int[5];
	public int GetSlotCount(int cardClass)
	{
		// Classes are 1-based: class 3 reads element 2, and a class above 5 returns 0.
		if(_slotCount.Length > (cardClass - 1))
			return _slotCount[(cardClass - 1)];
		else
		{
			return 0;
		}
	}

	public override void SetJson(Dictionary<string, object> json)
	{
		UltimateCount	= Convert.ToInt32(json["ultimate_count"]);
		// Each "classN" column lands in element N-1, the mapping GetSlotCount expects.
		_slotCount[0]	= Convert.ToInt32(json["class1"]);
		_slotCount[1]	= Convert.ToInt32(json["class2"]);
		_slotCount[2]	= Convert.ToInt32(json["class3"]);
		_slotCount[3]	= Convert.ToInt32(json["class4"]);
		_slotCount[4]	= Convert.ToInt32(json["class5"]);
	}

	public override Dictionary<string, object> GetJsonData()
	{
		Dictionary<string, object> json = new Dictionary<string, object>();
		json.Add("ultimate_count",	UltimateCount);
		json.Add("class1",			_slotCount[0]);
		json.Add("class2",			_slotCount[1]);
		json.Add("class3",			_slotCount[2]);
		json.Add("class4",			_slotCount[3]);
		json.Add("class5",			_slotCount[4]);
		return json;
	}
}
