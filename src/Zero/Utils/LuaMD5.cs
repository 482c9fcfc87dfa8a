/*
 * Hashes a string for Lua callers: the key is encoded as UTF-8, hashed with MD5 and returned as 32
 * lowercase hex characters.
 */
using LuaInterface;
using System;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;
using UnityEngine;
using Zero.ZeroEngine.Base;
using Random = UnityEngine.Random;

namespace Zero.Utils
{
    public class LuaMD5
    {
        public static LuaMD5 Instance = new LuaMD5();
        public string GetMD5(string key)
        {
            byte[] result = Encoding.UTF8.GetBytes(key);
            MD5 md5 = new MD5CryptoServiceProvider();
            byte[] output = md5.ComputeHash(result);
            StringBuilder sBuilder = new StringBuilder();
            for (int i = 0; i < output.Length; i++)
            {
                // "x2" pads each byte to two digits, so 10 becomes 0a.
                sBuilder.Append(output[i].ToString("x2"));
            }
            return sBuilder.ToString();
        }
    }
}
