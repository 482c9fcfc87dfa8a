/*
 * Binary serialization helpers built on BinaryFormatter. Serialize writes an object graph to a
 * file, and binaryDerialize reads one back from bytes, resolving type names through UBinder.
 * Failures in either path are logged rather than thrown, and binaryDerialize then returns null.
 */
using System;
using System.Reflection;
using System.IO;
using Zero.ZeroEngine.Base;

namespace Game
{
    namespace DataManager
    {
        /// <summary>
        /// 序列化工具类
        /// </summary>
        public class SerializerUtils
        {
            static public object binaryDerialize(Byte[] bytes)
            {
                try
                {

                    MemoryStream stream = new MemoryStream(bytes);
                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bformatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                    // The binder makes type lookup ignore the recorded assembly name and search
                    // only the assembly that UBinder is compiled into.
                    bformatter.Binder = new UBinder();
                    Object obj = bformatter.Deserialize(stream);
                    stream.Close();
                    stream.Dispose();
                    return obj;
                }
                catch (Exception e)
                {
                    XLogger.Error("-binaryDeserialize() 基于二进制反序列化失败:{0}", e.ToString());
                }

                return null;
            }

            static public object jsonDerialize(Byte[] bytes)
            {
                return null;
            }

            static public void Serialize(object obj, string savePath)
            {
                // A null object is logged, and nothing is created at savePath.
                if (obj == null)
                {
                    XLogger.Error("空对象不可进行序列化，指定的保存路径为：{0}", savePath);
                    return;
                }

                try
                {
                    // FileMode.Create replaces any existing file at savePath.
                    FileStream stream = new FileStream(savePath, FileMode.Create);
                    System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bformatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

                    bformatter.Serialize(stream, obj);

                    stream.Close();

                    XLogger.Info("序列化对象成功，保存路径：{0}", savePath);
                }
                catch (Exception e)
                {
                    XLogger.Error("序列化对象失败，指定的保存路径为：{0}；错误信息：{1}", savePath, e.Message);
                }

            }
        }


        /// <summary> 反序列化 </summary>
        public class UBinder : System.Runtime.Serialization.SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // Assembly.GetType returns null for a name it cannot find here, and typeName must
                // be the full name including its namespace.
                Assembly executingAssemblies = Assembly.GetExecutingAssembly();
                return executingAssemblies.GetType(typeName);
            }
        }

    }
    //========
}
