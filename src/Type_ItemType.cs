

/// <summary>
/// 아이템 종류.
/// </summary>
public enum Type_ItemType
{
    None,
    Gold,
    Diamond,
    Medal,
    Card,
    Monster,
    Rune,
    UpgradeStone,
    UltimateBook,
    GuildStuff,

    /// <summary>
    /// Max is 10, one past GuildStuff (9); None is 0.
    /// </summary>
    Max
}
