/*
 * Loading vocabulary: priority levels, the source a base resource loads from, the content kind a
 * resource info holds, and two completion callbacks.
 */
using UnityEngine;
using Zero.Utils;

namespace Zero.ZeroEngine.Base
{
    public enum LoadPriority
    {
        High = 0,
        Normal = 1,
        Low = 2,
        /// <summary>
        /// BeginIdx equals High at 0 and TotalNum is 3, one past Low, so looping from BeginIdx to
        /// below TotalNum visits each priority once.
        /// </summary>
        BeginIdx = 0,
        TotalNum = 3,
    }

    public delegate void BasicResSetFinished(bool setResult);

    public enum BaseResLoadType
    {
        /// <summary>
        /// Undefined is -1, leaving 0 for loading from Resources.
        /// </summary>
        BRLT_Undefined = -1,
        BRLT_ResourceLoad = 0,
        BRLT_ABLoad = 1,
        BRLT_ABCacheLoad = 2,
    }

    /// <summary>
    /// 承载资源内容的类型
    /// </summary>
    public enum RIContentType
    {
        RICT_AB_SETERROR = -1,  //资源设置出错（只有RICT_AB可能走到这里）
        RICT_UNDEFINE = 0,
        RICT_RESOBJ = 1,        //从Resources中加载的赋予了名字的资源对象
        RICT_AB = 2,            //本身是AB的包
        RICT_AB_RESOBJ = 3,     //从AB中加载出来的资源对象
        RICT_AB_ASYNC_RESOBJ = 4,//从AB中异步加载出来的资源对象（保留扩充需求）
        RICT_AB_RESOBJLIST = 5,//从AB中加载出来的目录下所有资源对象的集合
    }

    /// <summary>
    /// 资源设定结束的后续处理
    /// </summary>
    public delegate void ResSetFinished(ResSetParam rsParam);
}
