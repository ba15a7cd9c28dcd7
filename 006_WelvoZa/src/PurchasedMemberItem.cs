/*
 * Fills one membership order row from an OrderItemModel. Null data returns early and leaves the
 * row's previous texts, which a reused row may still show. Each text field is optional and is
 * skipped when unassigned.
 */
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;
using WelvoZa;

/// <summary>
/// 购买记录中会员订单的一行：商品名称、订购时间、金额与订单号。
/// </summary>
public class PurchasedMemberItem : EnhancedScrollerCellView
{
    [SerializeField] public Text goodsNameTxt;
    [SerializeField] public Text orderTimeTxt;
    [SerializeField] public Text amountTxt;
    [SerializeField] public Text orderIdTxt;

    /// <summary>
    /// 复用的行每次都覆盖全部文字；createTime 为毫秒时间戳，amount 以分为单位
    /// </summary>
    public void setMemberShipOrderData(OrderItemModel data)
    {
        if (data == null)
        {
            return;
        }
        if (goodsNameTxt != null)
        {
            goodsNameTxt.text = data.goodsName;
        }
        if (orderTimeTxt != null)
        {
            orderTimeTxt.text = "订购时间：" + CommonUtils.ParseMilisecondsTimeStampToDateTime(data.createTime).ToString("yyyy-MM-dd HH:mm");
        }
        if (amountTxt != null)
        {
            // Converts fen to yuan, e.g. 1990 shows ￥19.9 and 2000 shows ￥20, since the float is
            // printed without fixed decimals.
            amountTxt.text = string.Format("￥{0}", data.amount / 100f);
        }
        if (orderIdTxt != null)
        {
            orderIdTxt.text = "订单号：" + data.orderId;
        }
    }
}
