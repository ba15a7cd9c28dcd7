/// <summary>
/// 阳光计划（话费）计费结果回调：SDK 与支付弹窗通过它把结果交给应用。
/// </summary>
public interface AppSunshineCallback
{
    void onResult(int resultCode, string statusCode, string message);
}
