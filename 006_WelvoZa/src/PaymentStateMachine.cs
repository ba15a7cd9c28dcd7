/// <summary>
/// Binds the generic state machine base to PaymentCompanet and ePayment.
/// </summary>
public class PaymentStateMachine : StateMachineBase<PaymentCompanet, ePayment>
{
    public PaymentStateMachine() { }
}
