/// <summary>
/// 开通会员页: the membership goods with their prices and pay ways (PaymentCompanet), the
/// protocols and the common-problem entry. The payment part works on the membership goods
/// ("vrOrder") while the page shows and lets go of the payment business when it hides.
/// </summary>
public class MemberShipWindow : WindowBase
{
    public PaymentCompanet paymentCompanet;
    public MemberShipProtocol memberShipProtocol;
    public MemberShipCommonProblem memberShipCommonProblem;

    protected override void OnWindowShow()
    {
        PaymentBusiness.Instance.msgtype = "vrOrder";
        paymentCompanet.InitComponent();
    }

    protected override void OnWindowHide()
    {
        paymentCompanet.ReleaseComponent();
    }
}
