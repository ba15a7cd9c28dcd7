using System;
using System.Collections.Generic;
using ZalteRia;

namespace WelvoZa
{
    /// <summary>
    /// Whether the user has liked the content.
    /// </summary>
    [Serializable]
    public class HasUserLikeModel
    {
        public bool has;
    }

    /// <summary>
    /// A server side setting record; paramValue holds the setting as json text.
    /// </summary>
    [Serializable]
    public class LegaoGetShareLink
    {
        public string paramValue;
    }

    /// <summary>
    /// The share setting inside LegaoGetShareLink.paramValue.
    /// </summary>
    [Serializable]
    public class ParamValue
    {
        /// <summary>
        /// Base url of a shared channel page.
        /// </summary>
        public string channel_page_share;
        /// <summary>
        /// "on" shows the share button.
        /// </summary>
        public string video_share_switch;
    }

    /// <summary>
    /// Query of the order list, one page at a time.
    /// </summary>
    public class OrderListRequest : BaseRequest<OrderListRequest>
    {
        public string pageNum;
        public string pageSize;
    }

    /// <summary>
    /// One order of the user.
    /// </summary>
    [Serializable]
    public class OrderItemModel
    {
        /// <summary>
        /// 5, 7 and 12 are the states the purchase list shows.
        /// </summary>
        public int orderStatus;
        public string orderId;
        public string goodsName;
        /// <summary>
        /// 订购时间，毫秒时间戳
        /// </summary>
        public long createTime;
        /// <summary>
        /// 金额，单位分
        /// </summary>
        public long amount;
    }

    /// <summary>
    /// Report of an Apple in-app purchase: the transaction, its receipt, the purchase step and
    /// transaction state, and the store's error code.
    /// </summary>
    public class IOSResverOrderRequest
    {
        public string transactionId;
        public string receipt;
        public string step;
        public string transactionState;
        public string errorCode;

        public IOSResverOrderRequest(string transactionId, string receipt, string step, string transactionState, string errorCode)
        {
            this.transactionId = transactionId;
            this.receipt = receipt;
            this.step = step;
            this.transactionState = transactionState;
            this.errorCode = errorCode;
        }
    }

    /// <summary>
    /// "ACCEPTED" in resultCode means the server took the report.
    /// </summary>
    [Serializable]
    public class IOSResverOrderResponseModel
    {
        public string resultCode;
    }

    /// <summary>
    /// The transactions whose check state is asked.
    /// </summary>
    public class IOSOrderCheckClass
    {
        public List<string> transactionids;
    }

    [Serializable]
    public class IOSOrderCheckResponseModel
    {
        public List<IOSReceiptRecordModel> iapReceiptRecords;
    }

    /// <summary>
    /// status: 0 Apple sheet shown, 3 checking, 4 check failed, 5 check passed.
    /// </summary>
    [Serializable]
    public class IOSReceiptRecordModel
    {
        public string status;
    }
}
