using UnityEngine;

public enum Type_MonsterSize
{
    /// <summary>
    /// Starts at 1, so sizes run 1 to 4 and Max is 5.
    /// </summary>
    Small = 1,          // 소형 
    Medium,             // 중형.
    Large,              // 대형.
    Giant,              // 거대.

    Max,
}
