/*
 * Static helpers that open one binary reader or writer at a time, over a file or a byte array. The
 * streams are kept in static fields so that CloseReader can close them. Each New method first
 * closes whatever was open before. LoadAI loads a TextAsset through ResManager, keeps a reader
 * over its bytes in _reader and then invokes the caller's callback. ReadUtil and WriteUtil are
 * thin wrappers, so values must be read back in the same order and with the same types as they
 * were written.
 */
using System;


namespace Zero.Game.AI{

    public class AIUtil
    {
        /// <summary>
        /// 读取工具
        /// </summary>
        public static ReadUtil _reader;


        /// <summary>
        /// Only one pending callback is kept, so a second LoadAI before the first load completes
        /// replaces the first callback.
        /// </summary>
        private static Action _callback;
        /// <summary>
        /// Only one set of streams is tracked, which is why every New method starts with
        /// CloseReader.
        /// </summary>
        private static System.IO.FileStream _fs;
        private static System.IO.MemoryStream _ms;
        private static System.IO.BinaryReader _br;
        private static System.IO.BinaryWriter _bw;

        /// <summary>
        /// 用文件路径创建二进制阅读器
        /// </summary>
        /// <param name="file_name"></param>
        /// <returns></returns>
        public static ReadUtil NewReaderByFile(String file_name)
        {
            // Closing here invalidates any ReadUtil or WriteUtil handed out earlier and clears
            // _reader, including one set by LoadAI.
            CloseReader();

            ReadUtil result = null;

            // A missing file returns null, but the previous streams have already been closed.
            if(System.IO.File.Exists(file_name))
            {
                // File.Open with only a mode opens for read and write with no sharing, so the file
                // stays locked until CloseReader.
                System.IO.FileStream fs = System.IO.File.Open(file_name, System.IO.FileMode.Open);
                System.IO.BinaryReader br = new System.IO.BinaryReader(fs);
                _fs = fs;
                _br = br;
                result = new ReadUtil(br);
            }

            return result;
        }

        /// <summary>
        /// 用字节流创建二进制阅读器
        /// </summary>
        /// <param name="bytes"></param>
        /// <returns></returns>
        public static ReadUtil NewReaderByBytes(Byte[] bytes)
        {
            CloseReader();

            System.IO.MemoryStream ms = new System.IO.MemoryStream(bytes);
            System.IO.BinaryReader br = new System.IO.BinaryReader(ms);

            _ms = ms;
            _br = br;

            ReadUtil result = new ReadUtil(br);

            return result;
        }

        public static WriteUtil NewWriterByFile(String file_name)
        {
            CloseReader();
            // FileMode.Create truncates an existing file or creates a new one.
            System.IO.FileStream fs = System.IO.File.Open(file_name, System.IO.FileMode.Create);
            System.IO.BinaryWriter bw = new System.IO.BinaryWriter(fs);

            _fs = fs;
            _bw = bw;

            WriteUtil result = new WriteUtil(bw);
            return result;
        }



        /// <summary>
        /// Each field is closed and set to null, so calling this twice is harmless. _reader is only
        /// dropped, not closed, because it wraps _br.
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

        public static void LoadAI(string path, Action callBack)
        {
            // The loaded asset arrives in AIOk, which uses the static _callback set here.
            Zero.ZeroEngine.Base.ResManager.Instance.SimLoadRes(path, AIOk);
            _callback = callBack;
        }

        private static void AIOk(UnityEngine.Object asset)
        {
            UnityEngine.TextAsset ta = asset as UnityEngine.TextAsset;

            if (ta != null)
            {
                // NewReaderByBytes calls CloseReader, which clears _reader, before this assignment
                // stores the new reader.
                _reader = NewReaderByBytes(ta.bytes);
            }

            // The callback runs even when the asset is not a TextAsset, in which case _reader is
            // left null. It is cleared afterwards, so it runs at most once per LoadAI.
            if (_callback != null)
            {
                _callback.Invoke();
                _callback = null;
            }
        }

        public static bool Exists(string path)
        {
            return System.IO.File.Exists(path);
        }
			
        public class WriteUtil
        {

            System.IO.BinaryWriter _writer;

            public WriteUtil(System.IO.BinaryWriter writer)
            {
                _writer = writer;
            }

            public System.IO.Stream BaseStream
            {
                get{
                    return _writer.BaseStream;
                }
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

            public void WriteByte(Byte value)
            {
                _writer.Write(value);
            }

            public void WriteLong(Int64 value)
            {
                _writer.Write(value);
            }

            public void WriteChar(Char value)
            {
                _writer.Write(value);
            }

            public void WriteVector3(UnityEngine.Vector3 vector)
            {
                // Three floats in x, y, z order, matching ReadVector3.
                _writer.Write(vector.x);
                _writer.Write(vector.y);
                _writer.Write(vector.z);
            }

            public void WriteColor(UnityEngine.Color color)
            {
                // Four floats in r, g, b, a order, matching ReadColor.
                _writer.Write(color.r);
                _writer.Write(color.g);
                _writer.Write(color.b);
                _writer.Write(color.a);
            }
        }



        public class ReadUtil{
            System.IO.BinaryReader _reader;

            public ReadUtil(System.IO.BinaryReader reader)
            {
                _reader = reader;
            }

            public System.IO.Stream BaseStream
            {
                get {
                    return _reader.BaseStream;
                }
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
                // BinaryReader.ReadString expects the length-prefixed UTF-8 form that
                // BinaryWriter.Write(string) produces.
                return _reader.ReadString();
            }

            public Byte ReadByte()
            {
                return _reader.ReadByte();
            }

            public Int64 ReadLong()
            {
                return _reader.ReadInt64();
            }

            public Char ReadChar()
            {
                return _reader.ReadChar();
            }

            public UnityEngine.Vector3 ReadVector3()
            {
                // C# evaluates arguments left to right, so the three reads consume x, y and z in
                // the order WriteVector3 wrote them.
                return new UnityEngine.Vector3(_reader.ReadSingle(), _reader.ReadSingle(), _reader.ReadSingle());
            }

            public UnityEngine.Color ReadColor()
            {
                // The four reads are evaluated left to right into r, g, b and a, mirroring
                // WriteColor.
                return new UnityEngine.Color(_reader.ReadSingle(), _reader.ReadSingle(), _reader.ReadSingle(), _reader.ReadSingle());
            }

        }
    };
}
