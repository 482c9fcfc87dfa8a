/*
 * Exposes the shared BaseCoroutineHelper instance, which callers such as ResNetFileHelper use to
 * start coroutines.
 */
using Zero.Plugins.Base;

namespace Zero.ZeroEngine.Base
{
    /// <summary>
    ///     扩展为携程提供给使用方之用
    /// </summary>
    public class CoroutineHelper
    {
        public static BaseCoroutineHelper Instance
        {
            get { return BaseCoroutineHelper.Instance; }
        }
    }
}
