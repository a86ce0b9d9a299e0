using UnityEngine;

/// <summary>
/// 길드전 행동 종류.
/// </summary>
public enum Type_GuildBattleAction
{
    Error,
    Attack,             // 공격.
    Prayer,             // 기도.
    Cheer,              // 응원.

    /// <summary>
    /// Max is 4; valid actions run 1 to 3, with Error at 0.
    /// </summary>
    Max,
}
