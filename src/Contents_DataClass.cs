/*
 * Plain data holders passed between card screens: stat rows, upgrade and evolve requests with
 * their required items, candidate monster cards, monster card changes, and rune page and rune
 * change data. They have no behaviour and carry only public fields.
 */
using System.Collections.Generic;
using UnityEngine;

public class StatusTable
{
	public int HP;
	public int Attack;
	public int UpgradeCost;
}


public class UpgradeRequestData
{
	public string id; // 강화하려는 몬스터의 identifier(Unique)
	public int TargetLevel; // 강화하려는 몬스터의 다음 레벨
}


public class EvolveData
{
	public string uniqueId;
	public string illustId;
	public Type_Attribute attribute;
	public string Name;
	public int Grade;
	public int CurrentCardLevel;
	public int NeedsLevel;
	public System.Collections.Generic.List<EvolveItem> item;
}

public class EvolveItem 
{
	public string itemId;
	/// <summary>
	/// Piece counts of this item that are held and that are required.
	/// </summary>
	public int CurrentPiece;
	public int NeedsPiece;
}

public class CandidateMonster
{
	public string currentUserCardUniqueId;
	public bool isEquippedAnotherMonster;
	/// <summary>
	/// Candidate monster cards; each CardListMonster adds a scene object, equip state, user card
	/// index and size to MonsterCard.
	/// </summary>
	public List<CardListMonster> Monster;
}

public class CardListMonster : MonsterCard
{
	public GameObject CandidateObj;
	public bool isEquipped;
	public int userCardIndex;
	public Type_MonsterSize MonsterSize;
}

public class ChangeMonsterCardData
{
	public string TargetId;
	public string MonsterCardId;
}


public class RuneChangePageData
{
	public string CardUniqueId;
	public int UnlockedRuneSlot;
	public int MaxRuneSlot;
	public string cardIllust;
	public int grade;
	/// <summary>
	/// Equipped runes, kept as one array of illustration ids and one of unique ids.
	/// </summary>
	public string[] EquippedRunesIllustId;
	public string[] EquippedRunesUniqueId;
	public Type_Attribute cardAttribute;
	public List<Rune_Detailpage> RuneList;
}


public class Rune_Detailpage
{
	public string runeUniqueId;
	public string RuneIllustId;
	public string RuneName;
	public string EquippedCardIllust;
	public Type_Attribute EquippedCardAttribute;
	public bool EquippedSameRune;
	public float RunePower;
	public Type_RuneClass Class;
}


public class ChangeRune
{
	//Desc: 특정 Card(CardUniqueId)의 지정한 특정 슬롯(TargetRuneSlot)에 장착된 Rune을 다른 Rune(EquipRuneUniqueId)으로 변경.

	public string CardUniqueId; // List<Card>의 uniqueId
	public int TargetRuneSlot; // 0~2의 지정된 슬롯 내 값
	public string EquipRuneUniqueId; // Rune의 uniqueId
}
