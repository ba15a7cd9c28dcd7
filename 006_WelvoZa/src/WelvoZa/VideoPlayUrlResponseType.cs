namespace WelvoZa
{
    /// <summary>
    /// 播放地址接口的结果类型: 200 为点播, 409/412 为直播, 其余为 None
    /// </summary>
    public enum VideoPlayUrlResponseType
    {
        None,
        onDemand,
        Living,
    }
}
