using UnityEngine;

/// <summary>
/// 몬스터 병태.
/// </summary>
public enum Type_MonsterSkin
{
    /// <summary>
    /// Normal is 0, so an unset skin reads as normal.
    /// </summary>
    Normal,           // 평범.
    Soft,             // 말랑.
    Hard,             // 딱딱.
}
