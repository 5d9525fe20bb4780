/*
 * Stores an object graph in a file with BinaryFormatter and reads it back cast to T. A missing
 * file yields default(T) without reading, and catchException decides whether I/O, formatter or
 * cast errors are rethrown or turned into default(T) or a silent no-op.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Valdavia.Framework.Utility
{
    /// <summary>
    /// 二进制序列化辅助方法
    /// </summary>
    public class SerializableHelper
    {
        /// <summary>
        /// 读取二进制序列化文件；文件不存在时返回default(T)，catchException为true时读取失败也返回default(T)
        /// </summary>
        public static T LoadBinaryFile<T>(string path, bool catchException)
        {
            if (!File.Exists(path))
            {
                return default(T);
            }
            try
            {
                using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
                {
                    // A stored object of another type fails this cast with InvalidCastException,
                    // which the catch below also handles.
                    return (T)new BinaryFormatter().Deserialize(fs);
                }
            }
            catch (Exception)
            {
                if (!catchException) throw;
                return default(T);
            }
        }

        /// <summary>
        /// 把对象以二进制序列化保存到文件；catchException为true时忽略保存失败
        /// </summary>
        public static void SaveAsBinary(object obj, string path, bool catchException)
        {
            try
            {
                // FileMode.Create truncates an existing file first, so a failure during Serialize
                // can leave a partly written file.
                using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
                {
                    new BinaryFormatter().Serialize(fs, obj);
                }
            }
            catch (Exception)
            {
                if (!catchException) throw;
            }
        }
    }
}
