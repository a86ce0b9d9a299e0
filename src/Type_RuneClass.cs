using UnityEngine;

public enum Type_RuneClass
{
    /// <summary>
    /// Starts at 1: Common is 1 through Mythic 5, so 0 is no class.
    /// </summary>
    Common = 1,             // 보통.
    Rare,                   // 희귀.
    Unique,                 // 고유.
    Exotic,                 // 이국.
    Mythic                  // 신화.
}
