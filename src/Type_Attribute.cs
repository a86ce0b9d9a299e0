using UnityEngine;

/// <summary>
/// 속성.
/// </summary>
public enum Type_Attribute
{
    Error,
    Fire,               // 화속성.
    Water,              // 수속성.
    Wind,               // 풍속성.
    Light,              // 명속성.
    Dark,               // 암속성.

    /// <summary>
    /// Max is 6; attributes run from Fire (1) to Dark (5), with Error at 0.
    /// </summary>
    Max,
}
