/*
 * Turns payment entries received from the server into PaymentBusiness.PaymentWay values. The
 * paymentway property chooses the lookup key, preferring the explicit payWay in extData over
 * paymentCode, and the static GetPaymentWay maps that string to the enum.
 */
using CyriNia;
using IxvoRa.Class;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace WelvoZa
{
    [System.Serializable]
    public class PaymentInfo
    {
        public string paymentId;
        public string productName;
        public SubPaymentInfo[] subPaymentInfoList;
    }

    [System.Serializable]
    public class SubPaymentInfo
    {
        public string amount;
        public string paymentCode;
        public ExtData extData;

        /// <summary>
        /// Reads extData directly, so extData must be non-null; an empty or null payWay makes
        /// paymentCode the lookup key instead.
        /// </summary>
        public PaymentBusiness.PaymentWay paymentway
        {
            get
            {
                return GetPaymentWay(string.IsNullOrEmpty(extData.payWay) ? paymentCode : extData.payWay);
            }
        }

        /// <summary>
        /// Exact labels are matched first; an empty string maps to Unknow, and any other value goes
        /// to the default branch, where it is probed by case-sensitive substring.
        /// </summary>
        public static PaymentBusiness.PaymentWay GetPaymentWay(string payway)
        {
            PaymentBusiness.PaymentWay payWay = PaymentBusiness.PaymentWay.Unknow;
            switch (payway)
            {
                case "支付宝":
                case "支付宝连续":
                case "支付宝连续支付":
                    payWay = PaymentBusiness.PaymentWay.AliPay;
                    break;
                case "微信":
                case "微信连续":
                    payWay = PaymentBusiness.PaymentWay.WechatPay;
                    break;
                case "话费":
                    payWay = PaymentBusiness.PaymentWay.SunPlanPay;
                    break;
                case "":
                    payWay = PaymentBusiness.PaymentWay.Unknow;
                    break;
                default:
                    // APPLE is tested before SUNNY, so a code containing both, such as
                    // "SUNNY_APPLE", maps to ApplePay; lowercase "apple" matches neither and
                    // yields Unknow.
                    if (payway.Contains("APPLE"))
                    {
                        payWay = PaymentBusiness.PaymentWay.ApplePay;
                    }
                    else if (payway.Contains("SUNNY"))
                    {
                        payWay = PaymentBusiness.PaymentWay.SunPlanPay;
                    }
                    else
                    {
                        payWay = PaymentBusiness.PaymentWay.Unknow;
                    }
                    break;
            }
            return payWay;
        }
    }

    [System.Serializable]
    public class ExtData
    {
        public string payWay;
    }

}
