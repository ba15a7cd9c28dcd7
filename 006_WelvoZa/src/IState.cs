/// <summary>
/// 状态: StateMachineBase 设置 StateReference，切换时调用 OnStateEnter/OnStateExit，Breathe 时调用 OnStateBreathe
/// </summary>
/// <typeparam name="T">状态所属的对象</typeparam>
public interface IState<T>
{
    T StateReference { get; set; }

    void OnStateEnter();

    void OnStateExit();

    void OnStateBreathe();
}
