/*
 * A static factory that hands out the concrete P8583Msg and NetSocket2 objects behind the
 * IP8583Msg and ISocket interfaces.
 */
namespace Base.Net
{
    //网络工厂 java中有通信模块.
    //通信模块的上层提供各种 packet,通信的策略应该是隐藏掉的.
    public class NetFactory
    {
        //创建一个8583消息.用于和sdk通信.
        public static IP8583Msg newP8583Msg()
        {
            return new P8583Msg();
        }

        public static ISocket newSocket()
        {
            return new NetSocket2();
        }
    }
}
