/// <summary>
/// 圆
/// </summary>
using UnityEngine;

namespace MELRAVO.Game.Base
{
    /// <summary>
    /// Circle in 2D map space, given by its center point and radius.
    /// </summary>
    public interface ICircleRange
    {
        Vector2 center { get; }
        float radius { get; }
    }
}
