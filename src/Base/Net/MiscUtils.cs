/*
 * Converts between strings and UTF-8 bytes; null bytes give null.
 */
using System.Text;

namespace Base.Net
{
    public class MiscUtils
    {
        public static string bytes2String(byte[] bytes)
        {
            return bytes == null ? null : Encoding.UTF8.GetString(bytes);
        }

        public static byte[] string2Bytes(string str)
        {
            // Non-ASCII characters take two to four bytes each.
            return Encoding.UTF8.GetBytes(str);
        }
    }
}
