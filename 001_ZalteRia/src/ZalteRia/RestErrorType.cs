namespace ZalteRia
{
    /// <summary>
    /// Rest 错误类型
    /// </summary>
    public enum RestErrorType
    {
        /// <summary>
        /// None is zero, so a default value means no error.
        /// </summary>
        None, 
        ServerError,  // 服务端报错
        HttpError,    // http 错误
        NetworkError, // 网络错误
        Other         // 其他异常
    }
}
