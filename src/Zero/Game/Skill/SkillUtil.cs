/*
 * Opens binary readers and writers over skill data from a file, a byte array or a loaded
 * TextAsset, wrapped in ReadUtil and WriteUtil. All of them share one set of static stream fields,
 * and each New call runs CloseReader first, so only one reader or writer is open at a time and any
 * previously returned one is closed underneath its wrapper. LoadSkill stores the result of an
 * asynchronous load in _reader and then runs the caller's callback once.
 */
using UnityEngine;
using System.IO;
using System;
using Zero.ZeroEngine.Base;
namespace  Zero.Game.Skill{
public class SkillUtil {

	public static ReadUtil _reader;

	private  static Action _callback;

	private static FileStream _fs = null;
	private static  MemoryStream _ms = null;
	private static  BinaryReader _br = null;
	private static  BinaryWriter _bw = null;
	
	public static ReadUtil NewReaderByFile(string file_name)
	{
		CloseReader();

		ReadUtil ru = null;
		// Returns null when the file does not exist; otherwise the stream stays open until
		// CloseReader or the next New call.
		if (File.Exists(file_name))
		{
			FileStream fs = File.Open(file_name, FileMode.Open);
			BinaryReader br = new BinaryReader(fs);
			_fs = fs;
			_br = br;
			ru = new ReadUtil(br);
		}

		return ru;
	}
	
	public static ReadUtil NewReaderByBytes(byte[] bytes)
	{
		CloseReader();
		
		MemoryStream ms = new MemoryStream(bytes);
		BinaryReader br = new BinaryReader(ms);
		_ms = ms;
		_br = br;
		ReadUtil ru = new ReadUtil(br);
		return ru;
	}
	
	public static WriteUtil NewWriterByFile(string file_name)
	{
		CloseReader();
		
		// FileMode.Create truncates an existing file.
		FileStream fs = File.Open(file_name, FileMode.Create);
		BinaryWriter bw = new BinaryWriter(fs);
		_fs = fs;
		_bw = bw;
		WriteUtil wu = new WriteUtil(bw);
		return wu;
	}
	
	/// <summary>
	/// Closes the binary wrappers before the streams beneath them and clears _reader, so wrappers
	/// handed out earlier can no longer be used.
	/// </summary>
	public static void CloseReader()
	{
		if (_br != null)
		{
			_br.Close();
			_br = null;
		}
		if (_bw != null)
		{
			_bw.Close();
			_bw = null;
		}
		
		if (_ms != null)
		{
			_ms.Close();
			_ms = null;
		}
		
		if (_fs != null)
		{
			_fs.Close();
			_fs = null;
		}

		if (_reader != null)
			_reader = null;
	}

    /// <summary>
    /// 已使用新加载方式，请调用AssetManager.Load
    /// </summary>
    public static void LoadSkill( string path,Action callBack )
    {
        ResManager.Instance.SimLoadRes(path, SkillOk);
        _callback = callBack;
    }

    static void SkillOk( UnityEngine.Object asset )
    {
        TextAsset ta = asset as TextAsset;
        if ( ta != null )
        {
            // NewReaderByBytes clears _reader through CloseReader before this assignment stores
            // the new reader.
            _reader = NewReaderByBytes(ta.bytes);
        }
        // The callback runs even when the asset is not a TextAsset, so callers should check
        // _reader for null; it is cleared so it fires only once.
        if ( _callback != null )
        {
            _callback();
            _callback = null;
        }
    }

    public static bool Exists( string path )
    {
        return File.Exists(path);
    }

	/// <summary>
	/// Values are written in BinaryWriter's binary form and must be read back with ReadUtil in the
	/// same order and types; strings carry a length prefix that ReadString expects.
	/// </summary>
	public class WriteUtil
	{
		private BinaryWriter _writer;
		
		public WriteUtil(BinaryWriter writer)
		{
			_writer = writer;
		}
		
		public Stream BaseStream
		{
			get { return _writer.BaseStream; }
		}
		public void WriteInt(int value)
		{
			_writer.Write(value);
		}
		public void WriteSingle(float value)
		{
			_writer.Write(value);
		}
		public void WriteDouble(double value)
		{
			_writer.Write(value);
		}
		public void WriteBool(bool value)
		{
			_writer.Write(value);
		}
		public void WriteString(string value)
		{
			_writer.Write(value);
		}
		public void WriteByte(byte value)
		{
			_writer.Write(value);
		}
		public void WriteLong(long value)
		{
			_writer.Write(value);
		}
		public void WriteChar(char value)
		{
			_writer.Write(value);
		}
		/// <summary>
		/// Three floats in the order x, y, z; colours follow as r, g, b, a.
		/// </summary>
		public void WriteVector3(Vector3 vector)
		{
			_writer.Write(vector.x);
			_writer.Write(vector.y);
			_writer.Write(vector.z);
		}
		public void WriteColor(Color color)
		{
			_writer.Write(color.r);
			_writer.Write(color.g);
			_writer.Write(color.b);
			_writer.Write(color.a);
		}
	}
	
	/// <summary>
	/// Reading past the end of the data throws EndOfStreamException from BinaryReader.
	/// </summary>
	public class ReadUtil
	{
		private BinaryReader _reader;
		
		public ReadUtil(BinaryReader reader)
		{
			_reader = reader;
		}
		
		public Stream BaseStream
		{
			get { return _reader.BaseStream; }
		}
		public int ReadInt()
		{
			return _reader.ReadInt32();
		}
		public float ReadSingle()
		{
			return _reader.ReadSingle();
		}
		public double ReadDouble()
		{
			return _reader.ReadDouble();
		}
		public bool ReadBool()
		{
			return _reader.ReadBoolean();
		}
		public string ReadString()
		{
			return _reader.ReadString();
		}
		public byte ReadByte()
		{
			return _reader.ReadByte();
		}
		public long ReadLong()
		{
			return _reader.ReadInt64();
		}
		public char ReadChar()
		{
			return _reader.ReadChar();
		}
		public Vector3 ReadVector3()
		{
			// C# evaluates arguments left to right, so the floats map to x, y, z as WriteVector3
			// wrote them.
			return new Vector3(_reader.ReadSingle(), _reader.ReadSingle(), _reader.ReadSingle());
		}
		public Color ReadColor()
		{
			return new Color(_reader.ReadSingle(), _reader.ReadSingle(), _reader.ReadSingle(), _reader.ReadSingle());
		}
	}
}
}
