using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A plain data container for the card list; monsterCard may be null, and there are no checks here.
/// </summary>
public class MonsterCardListData
{
	public List<MonsterCard> monsterCard;
}

public class MonsterCard
{
	public string monsterUniqueId;
	public string monsterIllustId;
	public bool Sell_Possibility;
	public bool Upgrade_Possibility;
	public bool isLock;
	public string monsterCardName;
	public int hp;
	public int attack;
	public float size;
	public int grade;
	public Type_Attribute attribute;
	public int mp;
	public float cooldown;
	public string skillName;
	public string skillDetail;
	public string skillSimpleDescription;
	public string userCardName;
	public int userCardLevel;
	public int userCardGrade;
	/// <summary>
	/// These two flags hold UI state per card, beside the server fields.
	/// </summary>
	public bool MenuOpened;
	public bool CheckedSellBox;
}

public class MonsterDetailInformation {
	/// <summary>
	/// Nullable lock flag for one of three cards; null means the value is not set.
	/// </summary>
	public bool? locked; // 3개의 카드중에 잠금 여부
	public string monsterCardIllustId; // 몬스터 사진 id
	/// <summary>
	/// This unique id is what gets sent to the server when upgrading or selling.
	/// </summary>
	public string monsterCardUniqueId; // 몬스터 카드 유니크 id -> 승급할때 or 판매할때 이 id 값이 서버에 전송됨
	public string monsterCardName; // 몬스터 이름
	public string monsterCardDetail;
	public int grade; // 몬스터 등급
	public Type_Attribute attribute; // 속성
	public string sizeText; //크기
	public string skin; // 액션??
	public int summonMP; // 소환에 필요한 마나
	public float coolTime; //쿨타임
	public int multipleAttack; //공격 타입?
	public int hp;
	public int attack;
	public int moveSpeed;
	public float attackRate;
	public int attackRange;
	public int toughness;
	public int versusFire;
	public int versusWater;
	public int versusWind;
	public int versusLight;
	public int versusDark;
	public string skillName;
	public string skillDetail;
	public string skillSimpleDescription;
	public string profile; // 몬스터 설명
	public List<string> place; // 몬스터 위치
	public string cardAnimationPrefabId;
	public int maxHP;
	public int maxAttack;
	public float maxAttackRate;
	public int maxMoveSpeed;
	public int maxAttackRange;
	public int maxToughness;
	public int maxVsFire;
	public int maxVsWater;
	public int maxVsWind;
	public int maxVsLight;
	public int maxVsDark;
	public Type_Attribute userCardAttribute;
	public string userCardIllustId;
	public string userCardName;
	public int userCardLevel;
	public int userCardMaxLevel;
    public int userCardGrade; // 몬스터 (사용자) 현재 등급
    public bool Upgrade_Possibility; // 현재 승급할수 있는지 없는지 체크
    public bool Sell_Possibility; // 현재 판매가능한지 아닌지 체크
}
