// Stand-in for Unity's Android Java bridge (engine not available): there is no Java VM, so every call is
// logged and gives default(T); only UnityPlayer's static field currentActivity gives an object, whose calls
// go to the plain activity and native SDK stand-in of stubs/AndroidSdk/.
using System;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        readonly string className;
        bool isActivity;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            if (!(this is AndroidJavaClass)) Log("new", args);
        }

        void Log(string member, object[] args)
        {
            Debug.Log("[AndroidJava] " + className + "." + member + "(" + string.Join(", ", (args ?? new object[0]).Select(a => a == null ? "null" : a.ToString()).ToArray()) + ") - no Java VM");
        }

        public void Call(string methodName, params object[] args) { if (isActivity) AndroidSdk.UnityPlayerActivity.Call(methodName, args); else Log(methodName, args); }
        public T Call<T>(string methodName, params object[] args) { if (isActivity) return AndroidSdk.UnityPlayerActivity.Call<T>(methodName, args); Log(methodName, args); return default(T); }
        public T GetStatic<T>(string fieldName)
        {
            Log(fieldName, null);
            if (fieldName == "currentActivity" && typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject("android.app.Activity") { isActivity = true };
            return default(T);
        }
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
