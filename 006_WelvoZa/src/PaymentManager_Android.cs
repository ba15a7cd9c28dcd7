/*
 * Nested proxy that implements a Java payment callback interface. It forwards the success, cancel
 * and failure calls to an IPaymentCallback, tagging each with the payment way chosen when the
 * proxy was created.
 */
using IxvoRa.Class;
using UnityEngine;
using UnityEngine.Purchasing;

public partial class PaymentManager
{
    //支付的回调处理
    //ISub IPaymentCallback 对这个java interface进行实现（本质就是两个方法回调 1. 付费成功的处理 2. 付费失败的处理）
    //AndroidJavaProxy 对Java类中的接口进行实例化，这样就可以使用这个方法了
    public class AndroidPaymentCallback : AndroidJavaProxy
    {
        private IPaymentCallback callback;
        /// <summary>
        /// Fixed at construction, so each proxy reports for a single payment way and another way
        /// needs a new proxy.
        /// </summary>
        private PaymentBusiness.PaymentWay paymentWay;

        public AndroidPaymentCallback(PaymentBusiness.PaymentWay paymentWay, IPaymentCallback callback) : base("cn.lormero.cloudvrapk.migupay.PaymentCallback")
        {
            this.callback = callback;
            this.paymentWay = paymentWay;
        }

        //与java中的方法名完全一致
        //支付成功
        void onSuccess()
        {
            // These methods can be private because Java invokes the proxy by method name. A null
            // callback drops the result.
            if (callback != null)
            {
                callback.OnPaySuccess(this.paymentWay);
            }
        }

        //与java中的方法名完全一致
        //支付取消
        void onCancel()
        {
            if (callback != null)
            {
                callback.OnPayCancelled(this.paymentWay);
            }
        }

        //与java中的方法名完全一致
        //支付失败
        void onFailed(string errorCode, string errorMsg)
        {
            if (callback != null)
            {
                callback.OnPayFailed(this.paymentWay, errorCode, errorMsg);
            }
        }
    }
}
