using UnityEngine;

/// <summary>
/// 던전 종류.
/// </summary>
public enum Type_Dungeon
{
    /// <summary>
    /// Explicit values 0 to 2 keep each dungeon code fixed even if members are reordered.
    /// </summary>
    NormalDungeon = 0,              // 유물 던전
    EventDungeon = 1,               // 이벤트 던전
    DailyDungeon = 2,               // 일일 던전

}
