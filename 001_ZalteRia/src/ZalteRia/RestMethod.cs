namespace ZalteRia
{
    /// <summary>
    /// The HTTP verb of a request; its name is sent as the method.
    /// </summary>
    public enum RestMethod
    {
        Get,
        Post,
        Put,
    }
}
