/// <summary>
/// iOS 内购流程步骤，随反向订单上报（按名称）。
/// </summary>
public enum Step
{
    step_start_purchase,
    step_purchasing,
    step_purchase_state
}
