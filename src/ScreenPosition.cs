/*
 * Nine screen anchors in row-major order, with values 0 to 8 running from upper-left to
 * lower-right.
 */
using UnityEngine;

public enum ScreenPosition
{
    UpperLeft,
    UpperMiddle,
    UpperRight,
    
    Left,
    Middle,
    Right,

    LowerLeft,
    LowerMiddle,
    LowerRight,
}
