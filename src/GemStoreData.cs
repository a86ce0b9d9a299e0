/*
 * Plain data holders for the gem store list; GemStoreManager builds one card per item, and
 * GemStoreItemPrefab reads each item's fields.
 */
using UnityEngine;

using System.Collections.Generic;

public class GemStoreData
{
	public List<storeItem> ItemList;
}

public class storeItem
{
	public enum StoreItemType
	{
		Normal,
		MonthlyCard,
	}

	public string Id;		//アイテムのID
	public string Image;	//アイテムの画像
	public string Price;	//アイテムの価格
	public int Count;		//また入ったダイヤの個数
	public string memo;		//アイテムの特殊条件（「割引」など）
	public StoreItemType ItemType;	//アイテムの種類
	public GemStoreGoodsTag tag;	//商品のタグ表示用
}
