using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 
/// 
/// 승급정보를 저장하는 클래스.
/// 
/// </summary>
public class MonsterUpgradeData {
    public string monsterUniqueId; // 몬스터 유니크 아이디
	public string monsterIllustId;
	public Type_Attribute monsterAttribute;
	public string monsterName;
	
    public int grade; // 몬스터 등급

    public string needItemIllust; // 아이템의 일러스트 id
    public string needItemName; // 아이템의 이름
    public int itemCount; // 요구되는 아이템의 양
    /// <summary>
    /// Size steps for the monster; currentMonsterSizeIndex points into this list.
    /// </summary>
    public List<MonsterStatusTable> UpgradeTable;

    public int currentMonsterSizeIndex;

    public Type_RuneClass upgradeItemType;
}

public class MonsterStatusTable {
    public float Size; // 몬스터 사이즈
    public string SizeText; // 몬스터 사이즈 표시
}

/// <summary>
/// 
/// 몬스터 승급 정보를 서버에게 전달하기 위한 정보를
/// 담는 공간
/// 
/// </summary>
public class MonsterUpgradeRequestData{
	public string monsterUniqueId; // 몬스터 카드 유니크 아이디
	/// <summary>
	/// The number of upgrade items used for this request; compare with
	/// MonsterUpgradeData.itemCount.
	/// </summary>
	public int usedMaterialItemCount; // 몬스터 승급을 위한, 승급 아이템의 숫자
}
