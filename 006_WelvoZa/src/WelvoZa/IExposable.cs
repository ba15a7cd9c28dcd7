namespace WelvoZa
{
    /// <summary>
    /// Data of an item that is reported once per page view when it is seen.
    /// </summary>
    public interface IExposable
    {
        void Expose(int pvTag);

        bool HasExposed(int pvTag);

        ActionModel GetAction();
    }
}
