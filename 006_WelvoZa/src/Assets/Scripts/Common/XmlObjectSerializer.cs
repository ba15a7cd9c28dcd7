/*
 * Converts objects to and from XML through XmlSerializer, building a new serializer for T on each
 * call. Unlike the JSON counterpart, parse errors are not caught and reach the caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using IxvoRa.Class;
using IxvoRa.Json;


namespace Assets.Scripts.Common
{
    public class XmlObjectSerializer : Singleton<XmlObjectSerializer>, IObjectSerializer
    {

        public T Deserialize<T>(string content)
        {
            if (string.IsNullOrEmpty(content))
            {
                return default(T);
            }
            // The UTF-8 preamble decoded back to text is the single byte-order-mark character,
            // stripped when text read from a file still starts with it.
            var bomMarkUTF8 = System.Text.Encoding.UTF8.GetString(System.Text.Encoding.UTF8.GetPreamble());
            if (content.StartsWith(bomMarkUTF8))
            {
                content = content.Remove(0, bomMarkUTF8.Length);
            }
            var xmlSerializer = new XmlSerializer(typeof(T));
            // DTDs are skipped, and no external resources are fetched while reading.
            var readerSettings = new XmlReaderSettings
            {
                DtdProcessing = DtdProcessing.Ignore,
                XmlResolver = null
            };
            using (var sr = new StringReader(content))
            using (var xmlReader = XmlReader.Create(sr, readerSettings))
            {
                return (T)xmlSerializer.Deserialize(xmlReader);
            }
        }

        public string Serialize<T>(T obj)
        {
            var xmlSerializer = new XmlSerializer(typeof(T));
            var sb = new StringBuilder();
            // A StringWriter reports UTF-16, so the XML declaration in the result names utf-16.
            using (var sw = new StringWriter(sb))
            {
                xmlSerializer.Serialize(sw, obj);
            }
            return sb.ToString();
        }
    }
}
