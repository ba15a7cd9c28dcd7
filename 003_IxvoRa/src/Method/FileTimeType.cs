using UnityEngine;
namespace IxvoRa.Method
{
    /// <summary>
    /// Selects which of a file's three timestamps a call refers to.
    /// </summary>
    public enum FileTimeType
    {
        /// <summary>
        /// 文件创建时间
        /// </summary>
        CreationTime,   
        /// <summary>
        /// 最后一次修改文件的时间
        /// </summary>
        LastWriteTime,  
        /// <summary>
        /// 最近一次访问文件的时间
        /// </summary>
        LastAccessTime
    }
}
