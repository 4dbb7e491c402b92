using System;
using System.IO;
using System.Xml.Serialization;

namespace CommonClassLib
{
    /// <summary>
    /// XML 序列化帮助类
    /// </summary>
    public static class XmlSerialization
    {
        public static string Serializer<T>(T t)
        {
            using (StringWriter sw = new StringWriter())
            {
                new XmlSerializer(typeof(T)).Serialize(sw, t);
                return sw.ToString();
            }
        }

        /// <summary>
        /// Returns default(T) for text that is not XML of T, so callers test the result for null.
        /// </summary>
        public static T DeSerialize<T>(string xml)
        {
            try
            {
                using (StringReader sr = new StringReader(xml))
                {
                    return (T)new XmlSerializer(typeof(T)).Deserialize(sr);
                }
            }
            catch (InvalidOperationException)
            {
                return default(T);
            }
        }
    }
}
