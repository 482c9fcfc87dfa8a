/*
 * Turns a host string into one address. A literal address is parsed without a lookup. Otherwise
 * DNS is asked, and the first IPv4 result wins, then the first result of any family, or null when
 * DNS returns none. GetIPAddrStr gives the same choice as text.
 */
using System.Net;
using System.Net.Sockets;

namespace Plugins.XG.Utils
{
    /// <summary>
    /// DNS lookups: a host name (or a literal address) to its address, IPv4 first.
    /// </summary>
    public class NetUtils
    {
        public static IPAddress GetIPAddr(string host)
        {
            IPAddress address;
            if (IPAddress.TryParse(host, out address))
            {
                return address;
            }
            IPAddress[] addresses = Dns.GetHostAddresses(host);
            foreach (IPAddress a in addresses)
            {
                if (a.AddressFamily == AddressFamily.InterNetwork)
                {
                    return a;
                }
            }
            return addresses.Length > 0 ? addresses[0] : null;
        }

        public static string GetIPAddrStr(string host)
        {
            IPAddress address = GetIPAddr(host);
            return address == null ? null : address.ToString();
        }
    }
}
