namespace WelvoZa
{
    /// <summary>
    /// Request for a signature of the given URI; timestamp is the client time value sent along.
    /// </summary>
    public class MessageDataRequest
    {
        /// <summary>
        /// 产品名称 UIC产品名称
        /// </summary>
        public string productName;
        /// <summary>
        /// 待签名的URI
        /// </summary>
        public string url;
        /// <summary>
        /// 用于防止重放攻击
        /// </summary>
        public string timestamp;
    }

    /// <summary>
    /// code is "0" on success; other values are listed above.
    /// </summary>
    public class MessageDataModel
    {
        /// <summary>
        /// 状态码; 成功：0; 失败: 1001(未鉴权)、1002(事件内容不合法)、1003(签名验证失败)、1004(timestamp不合法)、1005(productName不合法)、1500(内部错误)
        /// </summary>
        public string code;
        /// <summary>
        /// 描述
        /// </summary>
        public string message;
        /// <summary>
        /// 时间戳
        /// </summary>
        public string timeStamp;
    }
}
