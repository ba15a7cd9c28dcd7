using System;

namespace CyriNia {
    /// <summary>
    /// SqlManager.SetObject compares these values by order, so new text-stored types must stay at
    /// or below Float.
    /// </summary>
    public enum IXTALORDataType {
        String = 1,
        Int = 2,
        Long = 3,
        Float = 4,
        Bytes = 5,
        ObjectString = 0,
        Int32 = Int,
        TYPE_STRING = String,
        MGS_DATAORIGIN = String,
    }

    /// <summary>
    /// Values are addressed by key plus a IXTALORDataType telling how they are stored.
    /// </summary>
    public interface ICache {
        /// <param name="key"> 缓存Key </param>
        /// <returns> 是否缓存了相关的key</returns>
        bool ContainsObjectForKey(string key);
        object GetObject(string key, IXTALORDataType type);
        void SetObject(string key, object value, IXTALORDataType type);
        void RemoveObjectForKey(string key);
        void RemoveAllObjects();
        void DeleteCache();
    }
}
