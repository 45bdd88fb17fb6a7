using System;
using System.IO;
using System.Xml.Serialization;

namespace VeldeVo.ZL.Library.XML
{
    /// <summary>
    /// XML文件与对象之间的序列化读写
    /// </summary>
    public class XmlHandle
    {
        private static readonly object Lock = new object();

        private readonly string _filePath;

        /// <param name="filePath">要读写的文件</param>
        public XmlHandle(string filePath)
        {
            _filePath = filePath;
        }

        /// <summary>
        /// 读取XML文件为对象。文件不存在或为空时返回null；
        /// 内容无法解析时，throwOnError为true则抛出异常，否则返回null
        /// </summary>
        public T Parse<T>(string filePath, bool throwOnError) where T : class
        {
            lock (Lock)
            {
                if (!File.Exists(filePath) || new FileInfo(filePath).Length == 0)
                {
                    return null;
                }
                try
                {
                    using (var stream = File.OpenRead(filePath))
                    {
                        return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
                    }
                }
                catch (InvalidOperationException)
                {
                    if (throwOnError)
                    {
                        throw;
                    }
                    return null;
                }
            }
        }

        /// <summary>
        /// 把对象保存为XML文件（覆盖），目录不存在时创建
        /// </summary>
        public void Save<T>(string filePath, T obj)
        {
            lock (Lock)
            {
                string dir = Path.GetDirectoryName(Path.GetFullPath(filePath));
                Directory.CreateDirectory(dir);
                using (var stream = File.Create(filePath))
                {
                    new XmlSerializer(typeof(T)).Serialize(stream, obj);
                }
            }
        }
    }
}
