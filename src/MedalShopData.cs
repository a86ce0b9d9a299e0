using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Medal shop data.
/// 
/// Here is All Medal Shop Data are saved!
/// </summary>
public class MedalShopData{
	/// <summary>
	/// The three lists feed the tome, item and hero tabs in that order; the generator reads Count
	/// without a null check, so each list must be non-null, though it may be empty.
	/// </summary>
	public List<MedalShopTomeOfAwakening> MedalShopBookList;
	public List<MedalShopEnhanceItem> MedalShopItemList;
	public List<MedalShopCharacterCard> MedalShopCardList;	
	
	/// <summary>
	/// All Shops Item Types.
	/// </summary>
	public enum ItemType {TomeOfAwakening, UpgradeStone, HeroCard};
}
public class MedalShopCharacterCard{
	public int price; //item price
	/// <summary>
	/// The shop card layer never sends this field on a purchase.
	/// </summary>
	public int itemIndex; //item index
	public string cardIllustId; //item illustId
	public string cardName;
	public Type_Attribute attribute;
	public int MaxHp; // Card Hp
	public int MaxAttack; // Card Attack Power
	public Type_Growth growthType; // Bouns Stats Type
	public int multipleAttack; // Bouns Stats *Multiple point
}

public class MedalShopTomeOfAwakening {
	public int price;	//item price
	/// <summary>
	/// Sent as itemIndex in the purchase request built by TomeCard_forMedalShop.
	/// </summary>
	public int itemIndex;//item index
	public string bookIllustId;	
	public string bookName;	
	public string bookContent;	
}

public class MedalShopEnhanceItem {
	//about items
	public int price; // item price
	public int itemIndex; // item index
	public string itemIllustId; // item illust path
	public string itemName; //item Name
	public string itemContent; //item descript
}
/// <summary>
/// 추가된 2015년 3월 18일, 이 정보에는 선택한 아이템 정보가 담겨 있습니다.
/// </summary>
public class PurchasedCharacterCardInformation{
	public string cardName;
	public string cardIllustId;
	public string grade;
	public string currentAwakenLavel;
	public string currentMpBonus;
	public string currentMaxLevel;
	public string currentRuneSlot;
}

/// <summary>
/// What the purchase confirm popup shows and what goes out with RequestPurchaseItem.
/// </summary>
public class SelectedItemData_forMedalShop {
	public string itemName;
	public int itemPrice;
	public string itemId;
	public int itemIndex;
	/// <summary>
	/// The tome card does not set this, so it keeps the enum default, TomeOfAwakening.
	/// </summary>
	public MedalShopData.ItemType itemType;
}
