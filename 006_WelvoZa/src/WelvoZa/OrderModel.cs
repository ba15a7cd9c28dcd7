namespace WelvoZa
{
    /// <summary>
    /// 查询订单（order/v1/order-info）返回的内容。
    /// </summary>
    public class OrderModel
    {
    }
}
