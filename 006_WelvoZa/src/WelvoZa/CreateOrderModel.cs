/*
 * Nested reply of the create-order call, read as tsgResult.order. Its currentPaymentInfo holds the
 * payment id and the sub-payments, each with an amount and a transaction code.
 */
namespace WelvoZa
{
    /// <summary>
    /// 申请订单（morder/v2/order-info）返回的内容：tsgResult.order 为生成的订单。
    /// </summary>
    public class CreateOrderModel
    {
        public CreateOrderTsgResultModel tsgResult;
    }

    public class CreateOrderTsgResultModel
    {
        public CreateOrderOrderModel order;
    }

    /// <summary>
    /// 生成的订单：商品信息与当前支付信息
    /// </summary>
    public class CreateOrderOrderModel
    {
        public GoodsInfo goodsInfo;
        public CreateOrderPaymentInfoModel currentPaymentInfo;
    }

    public class CreateOrderPaymentInfoModel
    {
        public string paymentId;
        public CreateOrderSubPaymentInfoModel[] subPaymentInfoList;
    }

    /// <summary>
    /// 子支付信息，amount 以分为单位
    /// </summary>
    public class CreateOrderSubPaymentInfoModel
    {
        /// <summary>
        /// Example: 1990 means 19.90 in the main currency unit.
        /// </summary>
        public int amount;
        public CreateOrderExtDataModel extData;
    }

    public class CreateOrderExtDataModel
    {
        public string transactionCode;
    }
}
