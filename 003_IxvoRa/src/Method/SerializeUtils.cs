/*
 * Turns objects and string-keyed dictionaries into byte arrays with BinaryFormatter and back
 * again. Types that are written must be marked serializable, or the formatter throws.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace IxvoRa.Method {
	/// <summary>
	/// 序列化
	/// </summary>
	public class SerializeUtils {
		/// <summary>
		/// 序列化
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public static byte [] SerializeObject(object obj)
		{
			// Null input returns null rather than an empty array.
			if (obj == null) return null;
			MemoryStream ms = new MemoryStream();
			BinaryFormatter bf = new BinaryFormatter();
			bf.Serialize(ms, obj);
			// The stream is rewound so the read below copies the whole buffer from the start.
			ms.Position = 0;
			byte[] bytes = new byte[ms.Length];
			ms.Read(bytes, 0, bytes.Length);
			ms.Close();
			return bytes;
		}

		/// <summary>
		/// 反序列化
		/// </summary>
		/// <param name="bytes"></param>
		/// <returns></returns>
		public static object DeserializeObject(byte[] bytes)
		{
			object obj = null;
			if (bytes == null) return obj;
			MemoryStream ms = new MemoryStream(bytes);
			ms.Position = 0;
			BinaryFormatter bf = new BinaryFormatter();
			obj = bf.Deserialize(ms);
			ms.Close();
			return obj;
		}
		/// <summary>
		/// 序列化字典
		/// </summary>
		/// <param name="dic"></param>
		/// <returns></returns>
		public static byte [] SerializeDic(Dictionary<string, object> dic)
		{
			// An empty dictionary gives null, and a null one throws on Count. So an empty
			// dictionary comes back from DeserializeDic as null, not as an empty dictionary.
			if (dic.Count == 0) return null;
			MemoryStream memStream = new MemoryStream();
			BinaryFormatter binFormatter = new BinaryFormatter();
			binFormatter.Serialize(memStream, dic);
			memStream.Position = 0;
			byte[] bytes = new byte[memStream.Length];
			memStream.Read(bytes, 0, bytes.Length);
			return bytes;
		}
		/// <summary>
		/// 反序列化字典
		/// </summary>
		/// <param name="bytes"></param>
		/// <returns></returns>
		public static Dictionary<string,object> DeserializeDic(byte[] bytes)
		{
			Dictionary<string,object> dic = null; ;
			if (bytes == null) return dic;
			MemoryStream memStream = new MemoryStream(bytes);
			memStream.Position = 0;
			BinaryFormatter binaryFormat = new BinaryFormatter();
			// Bytes that hold any other type fail this cast with InvalidCastException.
			dic = (Dictionary<string, object>) binaryFormat.Deserialize(memStream);
			return dic;
		}
	}
}
