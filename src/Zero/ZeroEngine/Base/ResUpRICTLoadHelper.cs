/*
 * A lazily created singleton that holds a reference on a ResItem while a load for its path is
 * pending. Adding a path takes one reference on its item, and ending the task gives that reference
 * back. A path that is already registered is ignored, so each path holds at most one reference,
 * and ending an unregistered path does nothing. References are taken with AddRef, so the item's
 * dependencies are held too.
 */
using System.Collections.Generic;
namespace Zero.ZeroEngine.Base
{
    public class ResUpRICTLoadHelper
    {
        private static ResUpRICTLoadHelper _instance = null;
        private Dictionary<string, ResItem> upRICTLoadData;

        public static ResUpRICTLoadHelper Instance()
        {
            if(_instance == null)
            {
                _instance = new ResUpRICTLoadHelper();
            }
            return _instance;
        }

        private ResUpRICTLoadHelper()
        {
            upRICTLoadData = new Dictionary<string, ResItem>();
        }

        public void AddUpRICTLoadTask(string resPath, ResItem curRI)
        {            
            if (!upRICTLoadData.ContainsKey(resPath))
            {
                curRI.AddRef();
                upRICTLoadData.Add(resPath, curRI);
            }            
        }

        public void EndUpRICTLoadTask(string resPath)
        {            
            ResItem curRI = null;
            if(upRICTLoadData.TryGetValue(resPath, out curRI))
            {
                curRI.ReleaseRef();
                upRICTLoadData.Remove(resPath);
            }                    
        }
    }
}
