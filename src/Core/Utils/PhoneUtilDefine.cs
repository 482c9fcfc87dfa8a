/*
 * Declares callback delegates for a message string or any arguments.
 */
namespace Core.Utils
{
    public class PhoneUtilDefine
    {
        public delegate void MsgCallBack(string msg);

        public delegate void CommonCallBack(params object[] args);
    }
}
