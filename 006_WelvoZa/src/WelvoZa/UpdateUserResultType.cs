namespace WelvoZa
{
    /// <summary>
    /// Answer to a change of the user's details (code 200 updated, 500 under review).
    /// </summary>
    public enum UpdateUserResultType
    {
        Error,
        UpdateSuccess,
        Checking,
        success = UpdateSuccess,
    }
}
