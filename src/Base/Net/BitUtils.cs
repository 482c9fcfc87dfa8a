/*
 * Converts between 1-based field indexes and a byte bitmap in which index 1 is the high bit of
 * byte 0. convert and generateBitmap set bits, isExisit tests one bit, and println lists the set
 * indexes.
 */
using System;
using System.Text;

namespace Base.Net
{
	public class BitUtils
	{
		/// <summary>
		/// 索引数据转换为位图数据
		/// </summary>
		/// <param name="indexs"></param>
		/// <returns>位图数组</returns>
		public static byte[] convert(short[] indexs)
		{
			byte[] bitmap = new byte[NetParams.bitmapLen];

			for (short i = 0; i < indexs.Length; i++)
			{
				short index = indexs[i];
				// The byte is (index-1)/8 and the bit is 7-(index-1)%8, counted from the low end;
				// e.g. index 10 gives byte 1, bit 6, mask 0x40.
				short q = (short)(((index) - 1) / 8);
				short y = (short)(7 - ((index) - 1) % 8);
				bitmap[q] = (byte)(bitmap[q] | (1 << y));
			}
			return bitmap;
		}

		public static void generateBitmap(byte[] bitmap, short index)
		{
			short q = (short)(((index) - 1) / 8);
			short y = (short)(7 - ((index) - 1) % 8);
			bitmap[q] = (byte)(bitmap[q] | (1 << y));
		}

		public static bool isExisit(byte[] b, short from, short index)
		{
			// The byte position is moved by from, for a bitmap that starts at that offset inside
			// b.
			short q = (short)(((index) - 1) / 8 + from);
			short y = (short)(7 - ((index) - 1) % 8);
			return (((b[q] >> y) & 1) == 1);
		}

		/// <summary>
		/// 打印位图索引值
		/// </summary>
		/// <param name="bytes"></param>
		public static void println(byte[] bytes)
		{
			if (bytes != null && bytes.Length == NetParams.bitmapLen)
			{
				StringBuilder builder = new StringBuilder();
				for (short q = 0; q < bytes.Length; q++)
				{
					for (short y = 0; y < 8; y++)
					{
						if ((((bytes[q]) >> (7 - y)) & 1) == 1)
						{
							int index = q * 8 + y + 1;
							builder.Append(builder.Length > 0 ? ("," + index) : (string.Empty + index));
						}
					}
				}
				if (builder.Length > 0)
				{
					Console.WriteLine(builder);
				}
			}
		}
	}
}
