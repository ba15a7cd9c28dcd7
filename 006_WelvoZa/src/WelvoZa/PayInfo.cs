namespace WelvoZa
{
    /// <summary>
    /// 支付方式配置（设置组 "Pay" 的内容）；配置能取到即表示可以订购。
    /// </summary>
    public class PayInfo
    {
    }
}
