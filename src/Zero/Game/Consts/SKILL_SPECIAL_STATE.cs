namespace Zero.Game.Consts
{
    /// <summary>
    /// 技能特殊状态
    /// </summary>
    public enum SKILL_SPECIAL_STATE
    {
        /// <summary>
        /// Special states a skill can set on its caster.
        /// </summary>
        忽略碰撞 = 0,
        无法被命中,
        隐藏额外信息,
        显示武器, //显示玩家本体上的武器
        采集完成, //完成采集
    }
}
