/*
 * Plain data holders for gifts. PresentData wraps a list of Present entries, each holding one
 * gift's id, types, item code, count, value and two progress flags; its constructor sets only id
 * and count. ReceivedGiftData totals received currencies as ints and keeps each item kind as a
 * list with a separate int count list beside it. After construction these lists are empty, the
 * totals are zero and isNull is false. The two _withCount subclasses add a count field to their
 * base data types.
 */
using System.Collections.Generic;
using UnityEngine;

public class PresentData{
	public List<Present> Present;
	
	public PresentData()
	{
		this.Present = new List<Present>();
	}
}

public class Present
{
	public uint GiftId;								/** GiftIdx */
	public Type_GiftType GiftType;					/** GiftType 	NORMAL/SPECIAL */
	public Type_ItemType ItemType;					/** ItemType	ITEM/EGG/CARD */
	public int ItemCode;							/** ItemCode	gold(5)/ kp(16)/ tp(1000)/ dia(1)/ ap(10) / gp(17) */
	public int ItemCount;							/** ItemCount */
	public int ItemValue;							/** ItemValue(Monster data, Spell Data, ..) */
	public int Created;								/** 동작일시 */

	public bool DataInputComplete;					/** data setting is completed */
	public bool DataThrowed;						/** data throw complete */

	public Present(int id, int count)
	{
		// id is cast to uint, so a negative id wraps to a large value. All other fields keep their
		// defaults, which are zero or false.
		GiftId = (uint)id; ItemCount = count;
	}
}

public class ReceivedGiftData
{
	public bool isNull;
	public int gold;
	public int medal;
	public int diamond;
	public int guildStuff;
	public List<CardData> card;
	public List<PetData> pet;
	public List<int> monsterGiftCount;
	public List<RuneData> rune;
	public List<int> runeGiftCount;
	public List<UpgradeStoneData> stone;
	public List<int> stoneGiftCount;
	public List<UltimateBookData> book;
	public List<int> bookGiftCount;

	public ReceivedGiftData()
	{
		isNull = false;
		gold = 0;
		medal = 0;
		diamond = 0;
		guildStuff = 0;
		card = new List<CardData>();
		pet = new List<PetData>();
		monsterGiftCount = new List<int>();
		rune = new List<RuneData>();
		runeGiftCount = new List<int>();
		stone = new List<UpgradeStoneData>();
		stoneGiftCount = new List<int>();
		book = new List<UltimateBookData>();
		bookGiftCount = new List<int>();
	}
	
}

public class UpgradeStoneData_withCount : UpgradeStoneData
{
	public int count;
}

public class UltimateBookData_withCount : UltimateBookData
{
	public int count;
}
