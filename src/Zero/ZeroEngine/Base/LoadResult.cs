/*
 * Pairs a loaded ResItem with the caller's optional param value.
 */
using UnityEngine;

namespace Zero.ZeroEngine.Base
{//加载完成后的
    public class LoadResult
    {
        public ResItem item;
        public object param;
        public LoadResult(ResItem ri, object p = null)
        {
            item = ri;
            param = p;
        }
    }
}
