/*
 * Handler an ISocket registers for link status strings such as "linkOk".
 */
namespace Base.Net
{
    public delegate void NetStatusCallback(string status);
}
