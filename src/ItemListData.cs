/*
 * Plain data types: one for an owned item, and one for a card that an item can be used on, with
 * stats, equipped monster card, runes and awaken level.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemData {

	public string itemUniqueId;
	public string itemIllustId;
	public string itemName;
	public string itemDocument;
	public Type_Attribute itemAttribute;
	public bool usableItem;
	/// <summary>
	/// Items with count 0 or less are dropped by ItemListManager, and a count of 0 makes
	/// ItemPrefabScript treat the item as unusable.
	/// </summary>
	public int count;
}


public class ItemUseTargetCard {

	public string Name;
	public string uniqueId;
	public string IllustId;
	
	public Type_Attribute Attribute;
	public Type_Job Job;
	
	public int Level;
	public int MaxLevel;
	public int HP;
	public int Attack;
	public int Grade;
	public string Origin;
	public int SummonCost;
	public int BonusMP;
	public int AttackReach;
	
	public string MonsterCardName_Equipped;
	public Type_MonsterSize MonsterCardSize_Equipped;
	public Type_Attribute MonsterCardAttribute_Equipped;
	public int MonsterCardGrade_Equipped;
	
	/// <summary>
	/// Ids of equipped runes; MaxRuneSlot gives the slot limit.
	/// </summary>
	public List<ulong> RuneId_Equipped;
	public int MaxRuneSlot;

	public int AwakenLevel;
}
