/*
 * Holds a list of per-card summary records, such as those a card list screen would show. Each
 * record holds action flags (sell, upgrade, evolve, awake), status flags (leader, locked, in
 * party), base stats, the equipped monster card and rune slots. There are no methods.
 */
using UnityEngine;

public class CardListData
{
    public System.Collections.Generic.List<CardInformationData> CardData;
}


public class CardInformationData
{

    public int OriginalIndex;
    /// <summary>
    /// Every flag starts false, so a record whose filler never sets a flag reports that action or
    /// status as not allowed.
    /// </summary>
    public bool Sell_Possibility = false;
    public bool Upgrade_Possibility = false;
    public bool Evolution_Possibility = false;
    public bool _isLeader = false;
    public bool _isLock = false;
    public bool _isJoinedParty = false;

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

    //몬스터 장착카드 정보
    public string MonsterCardName_Equipped;
    public Type_MonsterSize MonsterCardSize_Equipped;
    public Type_Attribute MonsterCardAttribute_Equipped;
    public int MonsterCardGrade_Equipped;



    public System.Collections.Generic.List<int> RuneId_Equipped;
    public int MaxRuneSlot;
    public bool CanAwake = false;
}
