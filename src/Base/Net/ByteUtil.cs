/*
 * Converts between integers and big-endian byte arrays, where the most significant byte comes
 * first. It handles any length as well as 16-bit values in network order. All its methods are
 * static even though the class derives from MonoBehaviour.
 */
using System;
using System.Net;
using UnityEngine;

namespace Base.Net
{
    public class ByteUtil : MonoBehaviour
    {
        /// <summary>
        /// Reads data as big-endian base 256. Each byte but the last is weighted by 256 (2 &lt;&lt;
        /// 7) raised to its distance from the end, and then the last byte is added. For example,
        /// {1, 2} gives 1*256 + 2 = 258. An empty array throws on data[data.Length - 1].
        /// </summary>
        public static int Byte2Int(byte[] data)
        {
            int length = 0;
            for (int i = 0; i < data.Length - 1; i++)
            {
                length += data[i] * (int)Mathf.Pow(2 << 7, data.Length - i - 1);
            }
            length += data[data.Length - 1];

            return length;
        }

        /// <summary>
        /// Writes the low len bytes of src from the end backwards, so the most significant byte
        /// lands at index 0. For example, 258 with len 2 gives {1, 2}, and any higher bytes are
        /// dropped.
        /// </summary>
        public static byte[] Number2Bytes(int src, int len)
        {
            byte[] ret = new byte[len];
            for (short i = 0; i < len; i++)
            {
                int k = src % 256;
                ret[len - i - 1] = (byte)(k & 0xff);
                src = src / 256;
            }
            return ret;
        }

        /// <summary>
        /// Uses the same big-endian layout as the method above, written into array at offset. If
        /// the range does not fit, it returns without writing anything.
        /// </summary>
        public static void Number2Bytes(int src, byte[] array, int offset, int len)
        {
            if (array.Length < offset + len)
            {
                return;
            }
            for (short i = 0; i < len; i++)
            {
                int k = src % 256;
                array[offset + len - i - 1] = (byte)(k & 0xff);
                src = src / 256;
            }
        }

        /// <summary>
        /// BitConverter reads the first two bytes in host order, and NetworkToHostOrder swaps them
        /// on little-endian machines, so {0x01, 0x02} always gives 258.
        /// </summary>
        public static UInt16 Bytes2UShort(byte[] data)
        {
            UInt16 ret = (UInt16)BitConverter.ToUInt16(data, 0);
            ret = (UInt16)IPAddress.NetworkToHostOrder((short)ret);
            return ret;
        }


        /// <summary>
        /// Writes src as two big-endian bytes at offset, and leaves array untouched if there is no
        /// room.
        /// </summary>
        public static void UShort2Bytes(UInt16 src, byte[] array, int offset)
        {
            if (array.Length < offset + 2)
            {
                return;
            }

            UInt16 num = (UInt16)IPAddress.HostToNetworkOrder((short)src);

            byte[] b = BitConverter.GetBytes(num);
            b.CopyTo(array, offset);
        }
    }
}
