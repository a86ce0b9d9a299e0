/*
 * Holds the details of one card for display and upgrade. It covers identity and lock state, level
 * and evolution counters, current combat stats and their max-level counterparts, the equipped
 * monster card and runes, profile text, and whether an upgrade is possible. It has only public
 * fields and no behaviour, so any rule linking these values lives in the code that fills them.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardDetailInformation
{
    public string uniqueId;
    /// <summary>
    /// Nullable, so there are three states: null, true and false. It starts null, which means no
    /// lock state has been given, not that the card is unlocked.
    /// </summary>
    public bool? locked = null;

    public string Name;
    public string IllustId;
    public int Grade;
    public Type_Attribute Attribute;
    public int Level;
    public int StoredLevel;
    public int MaxLevel;
    public Type_Growth Growth;
    public int ultimateEvoCount;
    public int StoredUltimateCount;

    public int BonusMP;
    public Type_Weapon Weapon;
    public Type_Job Job;
    public int MultipleAttack;//다중공격 횟수
    public int HP;
    public int Attack;//공격력
    public float AttackRate;//공격속도
    public int MoveSpeed;//이동속도
    public int AttackReach;//공격범위
    public int Toughness;
    public int VersusFire;
    public int VersusWater;
    public int VersusWind;
    public int VersusLight;
    public int VersusDark;

    //만렙일 경우.
    public int MaxHP;
    /// <summary>
    /// Each Max field is paired with a current-level field above, though the names differ for the
    /// resistances (VersusFire pairs with MaxVsFire).
    /// </summary>
    public int MaxAttack;
    public float MaxAttackRate;
    public int MaxMoveSpeed;
    public int MaxAttackReach;
    public int MaxToughness;
    public int MaxVsFire;
    public int MaxVsWater;
    public int MaxVsWind;
    public int MaxVsLight;
    public int MaxVsDark;

    public string MonsterName_Equipped; // 장착된 몬스터 카드 이름(string)
    public string MonsterIconId;
    public string MonsterUniqueId;
    public Type_Attribute MonsterCardAttribute;
    public int MonsterGrade;
    public Type_MonsterSize MonsterSize;
    public List<string> RuneId_Equipped; //장착된 룬 ID
    public int MaxRuneSlot; // 현재 카드가 장착가능한 슬롯 개수

    public string Profile;
    public string Gender;
    public int Age;
    public string Hobby;
    public string Personality;
    public string origin;

    public string SdCharacterPrefabId;
    public bool upgradePossible;
}
