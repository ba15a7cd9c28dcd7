/*
 * Implements IObjectSerializer as a singleton using XmlSerializer for type T. Deserialize returns
 * default(T) for null or empty text. Otherwise it strips one leading UTF-8 byte order mark and
 * parses the rest. Serialize writes the object into a StringBuilder and returns the text.
 */
using IxvoRa.Class;
using System;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace IxvoRa.Json
{
    public class XmlObjectSerializer : Singleton<XmlObjectSerializer>, IObjectSerializer
    {
        /// <summary>
        /// 反序列化
        /// </summary>
        /// <typeparam name="T">目标类型</typeparam>
        /// <param name="content">要反序列的文本</param>
        /// <returns></returns>
        public T Deserialize<T>(string content)
        {
            if (string.IsNullOrEmpty(content))
            {
                return default(T);
            }
            else
            {
                // Decoding the UTF-8 preamble gives the single byte order mark character U+FEFF.
                // It is removed so the parser starts at the XML itself.
                string byteOrderMarkUtf8 = Encoding.UTF8.GetString(Encoding.UTF8.GetPreamble());
                if (content.StartsWith(byteOrderMarkUtf8, StringComparison.Ordinal))
                {
                    content = content.Remove(0, byteOrderMarkUtf8.Length);
                }
                
                // A new XmlSerializer is built on every call.
                XmlSerializer xmlserializer = new XmlSerializer(typeof(T));
                using (StringReader sr = new StringReader(content))
                {
                    return (T)xmlserializer.Deserialize(sr);
                }
            }
        }

        /// <summary>
        /// 序列化
        /// </summary>
        /// <typeparam name="T">要序列化的类型</typeparam>
        /// <param name="obj">要序列化的对象</param>
        /// <returns></returns>
        public string Serialize<T>(T obj)
        {
            XmlSerializer xmlserializer = new XmlSerializer(typeof(T));
            StringBuilder builder = new StringBuilder();
            using (StringWriter sw = new StringWriter(builder))
            {
                xmlserializer.Serialize(sw, obj);
            }
            // StringWriter reports UTF-16 as its encoding, so the XML declaration in this string
            // names utf-16.
            return builder.ToString();
        }
    }


}
