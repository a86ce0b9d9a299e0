/*
 * Medal exchange categories lie between Error at 0 and Max at 4, so the three categories are 1 to
 * 3.
 */
using UnityEngine;

public enum Type_MedalExchange_Category
{
    Error,
    Card,               // 영웅.
    UltimateBook,       // 필살서.
    UpgradeStone,       // 강화석.

    Max,
}
