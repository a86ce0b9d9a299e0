using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// PartyMpBonus is indexed by party page, parallel to PartyList.
/// </summary>
public class PartyListData
{
    public List<PartyData_ForPartyManager> PartyList;
    public List<int> PartyMpBonus;
}

public class PartyData_ForPartyManager 
{
    /// <summary>
    /// Null entries mark empty slots and get DataIsNull instead of a label.
    /// </summary>
    public List<PartyMember_ForPartyManager> PartyMember;
}

/// <summary>
/// Manage UI에 정보전달. 인벤토리 라벨, 파티 변경 후보 목록, 파티 변경,
/// </summary>
public class PartyMember_ForPartyManager
{
    public bool _isLeader;      // 파티장인지
	public bool _isLock;        // 잠금 됐는지
    public bool _isJoinedParty; // 파티에 소속됐는지
    public string Name;     // 이름
    public string uniqueId; // 유니크 ID
    public string IllustId; // 일러스트 ID
    public Type_Attribute Attribute;    // 속성
    public Type_Job Job;    // 직업
    public int Level;
    public int MaxLevel;
    public int HP;
    public int Attack;
    public int Grade;
    public string Origin;   // 출신지
    public int SummonCost;  // 용병 비용
    public int BonusMP;
    public int AttackReach;
    public string MonsterCardName_Equipped;
    public Type_MonsterSize MonsterCardSize_Equipped;
    public Type_Attribute MonsterCardAttribute_Equipped;
    public int MonsterCardGrade_Equipped;
    /// <summary>
    /// Must not be null; its count may not pass the rune slot count shown.
    /// </summary>
    public List<ulong> RuneId_Equipped;
    public int MaxRuneSlot;

    public int EvolutionIndex;

    public bool CheckedSellBox;
    public bool MenuOpened;
}

/// <summary>
/// 파티번호, 멤버포지션
/// </summary>
public class TargetPartyPosition
{
    public int PartyNumber;
    public int Position;
}

/// <summary>
/// 후보 목록 PartyManageView_HeroCandidate에 전달
/// </summary>
public class CandidateMembers
{
    public HeroCandidateManager managerClass;       // 후보 목록 스크립트 변수
    public List<PartyMember_ForPartyManager> CardData;      // 각각의 멤버 데이터
}
