using System.Collections.Generic;

/// <summary>
/// Request constants sent with server calls; PACKID is one comma-separated string (replaced at
/// start by the search packages the server lists).
/// </summary>
internal class GlobalConstant
{
    public const string APP_TYPE = "3";
    public const string SECONDARY_TOKEN_VERSION = "2.0";
    public const string APP_VERSION_CODE = "25000301";
    public static string PACKID = "1002581,1002601,1003861,1003862,1003863,1003864,1003865,1003866,1004041,1004121,1004261,1004262,1004281,1004321,1004262,1004281,1004322,1004261,1004421,1004422,1002781,1004301,1004641,1004761";

	/// <summary>
	/// Settable at runtime, unlike the const values above.
	/// </summary>
	public static string SOURCE_ID ="YOUR_SOURCE_ID";
    public static string APP_ID ="YOUR_APP_ID";
    public static string APP_KEY ="YOUR_APP_KEY";
    public static string CLIEND_ID = "YOUR_CLIENT_ID";
	public static string CHANNEL ="0147";

    /// <summary>
    /// Lego page ids of the channel screen (its groups and its pop-up window) and of the cardboard
    /// home navigation bar; the server serves each page under display/v3/static/{id}.
    /// </summary>
    public const string PageID_Navigation = "channel-navigation";
    public const string PageID_PopWindow = "channel-popwindow";
    public const string PageID_CarboardNavigation = "cardboard-navigation";

    public const string APP_NAME = "LORMERO_VR";
    public const string APP_VERSION = APP_VERSION_CODE;
    public const string TerminalId = "android";
    public const string GoodsType = "LORMERO_PMS";
    public static string SDKCEId = "YOUR_SDKCE_ID";
    public static string X_UP_CLIENT_CHANNEL_ID = "YOUR_CLIENT_CHANNEL_ID";

    /// <summary>
    /// App id and key of the sign-in SDK.
    /// </summary>
    public static string TSG_APP_ID = "YOUR_TSG_APP_ID";
    public static string TSG_APP_KEYT = "YOUR_TSG_APP_KEY";

    /// <summary>
    /// Product packages sold per program (single order) rather than by membership.
    /// </summary>
    public static List<string> PACKIDS_SINGLEORDER = new List<string>() { "1005122", "1005121", "1005101", "1005221", "1005201" };

    /// <summary>
    /// Filled at start from the search packages: the loading tip of each package (product id ->
    /// mark word) and the LeGao packages, comma-separated.
    /// </summary>
    public static Dictionary<string, string> Loadingtips = new Dictionary<string, string>();
    public static string LeGaoPackid = string.Empty;

    /// <summary>
    /// Lego page ids of the pilot (splash) page, the search hot words, the filter page, the living
    /// page, the match and show live broadcasts and the on-demand detail page.
    /// </summary>
    public const string PageID_Pilot = "pilot-page";
    public const string PageID_Search_Hotword = "search-hotword";
    public const string PageID_MoreFilter = HTTPController.MoreFilterID;
    public const string LivingID = "living-page";
    public const string MATCH_LIVEBROADCAST_ID = "match-livebroadcast";
    public const string LIVE_SHOW_BROADCAST_ID = "live-show-broadcast";
    public const string VOD_DETAIL_PAGE_ID = "vod-detail";

    /// <summary>
    /// Channel id sent with orders and payments.
    /// </summary>
    public static string GetChannelId()
    {
        return X_UP_CLIENT_CHANNEL_ID;
    }
}
