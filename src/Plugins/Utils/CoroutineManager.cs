using System.Collections;

namespace Plugins.Utils
{
    /// <summary>
    /// Starts coroutines from anywhere: with isMainThread, a call from another thread (a socket's
    /// receive thread) is handed to the main thread's next frame.
    /// </summary>
    public class CoroutineManager
    {
        public static void StartCoroutine(IEnumerator routine, bool isMainThread)
        {
            if (isMainThread && !CoroutineMgr.IsMainThread)
            {
                CoroutineMgr.instance.StartOnMainThread(routine);
            }
            else
            {
                CoroutineMgr.instance.StartCorountine(routine);
            }
        }
    }
}
