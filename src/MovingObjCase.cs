using UnityEngine;

/// <summary>
/// 移动对象的种类
/// </summary>
public enum MovingObjCase
{
    /// <summary>
    /// Moves along a straight path; the other two cases curve along X or Y.
    /// </summary>
    Straight,
    Curve_X,
    Curve_Y
}
