using UnityEngine;

/// <summary>
/// 길드 정책.
/// </summary>
public enum Type_GuildPolicy
{
    /// <summary>
    /// Error is 0, so an unset policy is neither casual nor battle.
    /// </summary>
    Error,
    Casual,             // 친목.
    Battle,             // 전투.

    Max,
}
