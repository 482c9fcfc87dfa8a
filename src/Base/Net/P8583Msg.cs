/*
 * Holds one message as an array of byte-array slots: slot 0 is the bitmap, slot 1 the command,
 * slot 2 the response code and the last slot the MAC. The slots in between hold other fields.
 * Getters turn slot bytes into trimmed strings or ints through MiscUtils, and setters store
 * strings or arrays. Every indexed access is bounds-checked by isExisit, and out-of-range indexes
 * are ignored.
 */
using System;
using System.Text;

namespace Base.Net
{
	/// <summary>
	/// 封装所有响应的数据 用于处理数据相关的
	/// </summary>
	class P8583Msg : IP8583Msg
	{
		private int len;
		private byte[][] field;

		public P8583Msg()
		{
			// There is one slot per bitmap bit plus slot 0; with a bitmapLen of 8 this gives 65
			// slots and a MAC index of 64.
			len = NetParams.bitmapLen * 8 + 1;
			field = new byte[len][];
			for (short i = 0; i < field.Length; i++)
			{
				field[i] = new byte[0];
			}
		}

		public int getMacIndex()
		{
			return len - 1;
		}

		public void dispose()
		{
			// This leaves field null, so dispose must be the last call on the instance.
			len = 0;
			for (short i = 0; i < field.Length; i++)
			{
				field[i] = null;
			}
			field = null;
		}

		public void clear(short index)
		{
			if (isExisit(index))
			{
				field[index] = new byte[0];
			}
		}

		public void clear()
		{
			for (short i = 0; i < field.Length; i++)
			{
				clear(i);
			}
		}

		public byte[] getField(int index)
		{
			if (isExisit(index))
			{
				// Returns the stored array itself; out-of-range indexes get a fresh empty array.
				return (byte[])field[index];
			}
			return new byte[0];
		}

		public int getFieldInt(int index)
		{
			// An empty or non-numeric slot makes int.Parse throw.
			return int.Parse(getFieldTrim(index));
		}

		public string getFieldTrim(int index)
		{
			if (isExisit(index))
			{
				string str = MiscUtils.bytes2String(field[index]);
				return (str == null) ? string.Empty : str.Trim();
			}
			return string.Empty;
		}

		public void setField(int index, string str)
		{
			if (isExisit(index) && (str != null))
			{
				field[index] = MiscUtils.string2Bytes(str);
			}
		}

		public void setField(int index, int src)
		{
			setField(index, src.ToString());
		}

		public void setField(int index, StringBuilder builder)
		{
			if (builder != null)
			{
				setField(index, builder.ToString());
			}
		}

		public void setField(int index, byte[] bytes)
		{
			if (isExisit(index) && (bytes != null))
			{
				field[index] = bytes;
			}
		}

		public bool isExisit(int index)
		{
			return index >= 0 && index < field.Length;
		}

		public byte[] getBitmap()
		{
			return (byte[])field[0];
		}

		public string getHexBitmap()
		{
			return HexUtils.byteToHexStr(getBitmap());
		}

		public void setBitmap(byte[] bytes)
		{
			if (bytes != null)
			{
				field[0] = bytes;
			}
		}

		public string getCMD()
		{
			return getFieldTrim(1);
		}

		public void setCMD(string str)
		{
			setField(1, str);
		}

		public string getRespCode()
		{
			return getFieldTrim(2);
		}

		public void setRespCode(string str)
		{
			setField(2, str);
		}

		public string getHexMac()
		{
			return HexUtils.byteToHexStr(getField(getMacIndex()));
		}

		public void setMac(string str)
		{
			setField(getMacIndex(), str);
		}

		public void setMac(byte[] bytes)
		{
			if (bytes != null)
			{
				field[getMacIndex()] = bytes;
			}
		}
	}
}
