/*
 * Screen-shake modes: none at 0, horizontal, vertical, or all directions.
 */
namespace Zero.Game.Consts
{
    /// <summary>
    /// 震屏方式
    /// </summary>
    public enum SHAKE_TYPE
    {
        不震动,
        横向,
        纵向,
        全方位,
    }
}
