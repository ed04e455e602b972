/*
 * Nine screen anchors in a 3x3 grid, read row by row from UpperLeft (0) to LowerRight (8).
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
    LowerRight    
}
