namespace Zero.Game.Consts
{
    /// <summary>
    /// 锁定方式
    /// </summary>
    public enum LOCK_TYPE
    {
        /// <summary>
        /// Target lock mode.
        /// </summary>
        无锁定,
        自动锁定,
    }

    /// <summary>
    /// 拾取目标基准点
    /// </summary>
    public enum TARGETSEL_POS_TYPE
    {
        施法者,
        目标,
    }
}
