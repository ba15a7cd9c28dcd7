namespace WelvoZa
{
    /// <summary>
    /// Data that carries the action reported to statistics.
    /// </summary>
    public interface IStatisticable
    {
        ActionModel GetAction();
    }
}
