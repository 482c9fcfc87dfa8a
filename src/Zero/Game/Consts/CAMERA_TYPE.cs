using UnityEngine;
namespace Zero.Game.Consts
{
    /// <summary>
    ///  镜头模式
    /// </summary>
    public enum CAMERA_TYPE
    {
        /// <summary>
        /// Camera control mode.
        /// </summary>
        自主控制,//可以转动 拉近 拉近
        肩扛镜头,//可以转动 拉近 拉近
    }
}
