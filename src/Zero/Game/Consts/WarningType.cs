namespace Zero.Game.Consts
{
    /// <summary>
    /// 预警基准点类型
    /// </summary>
    public enum WARNING_POS_TYPE
    {
        /// <summary>
        /// Value 5 lines up with 施法者朝目标 in the effect position enum.
        /// </summary>
        施法者 = 0,
        目标 = 1,
        施法者朝目标 = 5,
    }

    /// <summary>
    /// 预警形状
    /// </summary>
    public enum WARNING_TYPE
    {
        /// <summary>
        /// The second shape covers both rectangles and sectors.
        /// </summary>
        圆形,
        矩形包括扇形,
    }
}
