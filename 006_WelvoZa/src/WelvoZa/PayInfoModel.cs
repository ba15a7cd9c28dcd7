namespace WelvoZa
{
    /// <summary>
    /// Body of the "Pay" settings group; Pay holds the pay type config.
    /// </summary>
    public class PayInfoModel
    {
        public PayInfo Pay;
    }
}
