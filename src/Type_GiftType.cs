

/// <summary>
/// 선물 종류.
/// </summary>
public enum Type_GiftType
{
    Error,
    Achievement,                // 달성.
    Event,                      // 이벤트.
    Scout,                      // 스카우트.
    GuildLeague,                // 길드리그.
    Attend,                     // 출석.
    EventDungeon,               // 이벤트 던전.

    /// <summary>
    /// Max is 7, one past the last gift type; Error is 0.
    /// </summary>
    Max
}
