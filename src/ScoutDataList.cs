/*
 * Plain data holders for the scout scene: menu prices and balances, a candidate card, a scout
 * result with its animation entries and cards, and a result card's stats. ResultScoutCard adds
 * past and current values to ScoutCard so a result can show what changed.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScoutDataList {
	/// <summary>
	/// Gold is a long while diamonds are an int, and DiamondContainer.Gold receives this value.
	/// </summary>
	public long userGold;
	public int  userDiamond;
	public int  diamondScoutPrice;
	public int  diamond10ScoutPrice;
	public int  rareScoutPrice;
	public int  rareScout10Price;
	public int  goldScoutPrice;
	public int  goldScout10Price;
}

public class ScoutCard{
	public bool isUpMarkEnabled;
	public bool isNewMarkEnabled;
	public string cardIllustId;
	public Type_Attribute cardAttribute;
	public string cardName;
	public string rareGrade;
	public int  grade;
	public int  hp;
	public int  attack;
	public int  mpBonus;
	public int  multipleAttackCount;
	public Type_Growth growthType;
}

public class scoutResultData{
	public List<ScoutAnimData> resultAnimation;
	public List<ResultScoutCard> resultCard;
}

public class ResultScoutCard: ScoutCard{
	public string uniqueCardId;
	public bool isNewCard;
	public bool isUpgradedCard;
	public int currentAwakenLevel;
	public int pastAwakenLevel;
	public int pastMpBonus;
	public int currentMaxLevel;
	public int pastMaxLevel;
	public int currentRuneSlot;
	public int pastRuneSlot;
}

public class ScoutAnimData{
	public string illustId;
	public bool isUpgradedCard;
	public int grade;
	public Type_Attribute attribute;
}
