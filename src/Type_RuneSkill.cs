using UnityEngine;

public enum Type_RuneSkill
{
    Life = 1,               // 생명.
    Attack,                 // 공격.
    Speed,                  // 이속.
    Time,                   // 시간.
    Strong,                 // 강화.

    /// <summary>
    /// Elements take 6 to 10 and their protections 11 to 15 in the same order, so each protection
    /// is its element plus 5, e.g. Wind 8 and WindProtection 13.
    /// </summary>
    Fire,                   // 화속성.
    Water,
    Wind,
    Light,
    Dark,

    FireProtection,         // 화속강.
    WaterProtection,
    WindProtection,
    LightProtection,
    DarkProtection,

    Penetration,            // 관통.
    Concentration,          // 집중.
    Recovery,               // 회복.
    Sacrifice,              // 희생.
    Berserker,              // 광전사.
}
