using System.Security.Cryptography;
using System.Text;

namespace Plugins
{
    /// <summary>
    /// MD5 of a content as lower-case hex: the version of a resource file in the version lists.
    /// </summary>
    public class MD5Hash
    {
        public static string Get(byte[] content)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(content);
                StringBuilder sb = new StringBuilder(hash.Length * 2);
                foreach (byte b in hash)
                {
                    sb.Append(b.ToString("x2"));
                }
                return sb.ToString();
            }
        }
    }
}
