/*
 * Holds model, material and animation paths together with a callback that takes a ulong.
 */
using System;

namespace Zero.Game
{
    /// <summary>
    /// 显示相关数据
    /// </summary>
    public class RenderData
    {
        public string ModelPath;
        public string MatPath;
        public string AnimPath;

        public Action<ulong> ModelCallBack;
    }
}
