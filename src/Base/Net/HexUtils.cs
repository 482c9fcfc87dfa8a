/*
 * Turns bytes into uppercase hex text, two digits for each byte; null gives an empty string.
 */
using System.Text;

namespace Base.Net
{
    public class HexUtils
    {
        public static string byteToHexStr(byte[] bytes)
        {
            StringBuilder sb = new StringBuilder();
            if (bytes != null)
            {
                foreach (byte b in bytes)
                {
                    // X2 pads to two digits, so 10 gives "0A".
                    sb.Append(b.ToString("X2"));
                }
            }
            return sb.ToString();
        }
    }
}
