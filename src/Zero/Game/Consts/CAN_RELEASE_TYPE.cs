using UnityEngine;

namespace Zero.Game.Consts
{
    /// <summary>
    /// 技能凭借基础的释放条件
    /// </summary>
    public enum CAN_RELEASE_TYPE
    {
        /// <summary>
        /// Base release conditions that let a skill be cast even under restricting states.
        /// </summary>
        无功能,
        解除负面效果,    //取消附加的负面状态
        解除囚困效果,    //取消附加的囚困效果(眩晕，石化，恐怖等)
        药品复活,        //药品复活
        夺旗,            //战地夺旗类技能
        技能复活         //通过技能复活
    }
}
