/*
 * Handler an ISocket registers for received TCP or UDP packets.
 */
namespace Base.Net
{
    public delegate void NetMsgCallback(NetData data);
}
