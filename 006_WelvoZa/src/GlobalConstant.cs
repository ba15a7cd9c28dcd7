/// <summary>
/// Request constants sent with server calls; PACKID is one comma-separated string.
/// </summary>
internal class GlobalConstant
{
    public const string APP_TYPE = "3";
    public const string SECONDARY_TOKEN_VERSION = "2.0";
    public const string APP_VERSION_CODE = "25000301";
    public const string PACKID = "1002581,1002601,1003861,1003862,1003863,1003864,1003865,1003866,1004041,1004121,1004261,1004262,1004281,1004321,1004262,1004281,1004322,1004261,1004421,1004422,1002781,1004301,1004641,1004761";

	/// <summary>
	/// Settable at runtime, unlike the const values above.
	/// </summary>
	public static string SOURCE_ID ="YOUR_SOURCE_ID";
    public static string APP_ID ="YOUR_APP_ID";
    public static string APP_KEY ="YOUR_APP_KEY";
    public static string CLIEND_ID = "YOUR_CLIENT_ID";
	public static string CHANNEL ="0147";
}
