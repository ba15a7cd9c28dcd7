/// <summary>
/// Holds seventeen string constants naming statistic kinds. Each constant's value is identical to
/// its own name, and the trailing comments say what each one counts.
/// </summary>
public class StatisticName
{
    public const string LOGIN_QUALITY_STATISTIC = "LOGIN_QUALITY_STATISTIC";//登录质量统计
    public const string START_LOAD_DELAY_QUALITY_STATISTIC = "START_LOAD_DELAY_QUALITY_STATISTIC";//首帧时长
    public const string CONTENT_INFO_QUALITY_STATISTIC = "CONTENT_INFO_QUALITY_STATISTIC";//播放数据统计
    public const string VIDEO_DOWNLOAD_SPEED_QUALITY_STATISTIC = "VIDEO_DOWNLOAD_SPEED_QUALITY_STATISTIC";//视频下载速度统计类
    public const string PICTURE_LOAD_SPEED_QUALITY_STATISTIC = "PICTURE_LOAD_SPEED_QUALITY_STATISTIC";//图片下载速度统计类
    public const string GET_PLAY_URL_QUALITY_STATISTIC = "GET_PLAY_URL_QUALITY_STATISTIC";//获取播放地址统计
    public const string CLICK_BOTTOM_TAB_STATISTIC= "CLICK_BOTTOM_TAB_STATISTIC";//底部tab页面点击统计
    public const string EXPOSE_DATA_STATISTIC = "EXPOSE_DATA_STATISTIC";//曝光数据统计
    public const string INTERACTION_DOWNLOAD_STATISTIC = "INTERACTION_DOWNLOAD_STATISTIC";//互动下载统计
    public const string PLAY_START_STATISTIC = "PLAY_START_STATISTIC";//跳转详情页统计
    public const string LOGOUT_STATISTIC = "LOGOUT_STATISTIC";//登出统计类
    public const string MEDIA_PLAYER_START_STATISTIC = "MEDIA_PLAYER_START_STATISTIC";//播放试试统计数据
    public const string MEDIA_PLAYER_END_STATISTIC = "MEDIA_PLAYER_END_STATISTIC";//播放终止统计数据

    /// <summary>
    /// The Appstore keys are distinct from the general keys even where the event looks alike, such
    /// as APP_CLICK_BOTTOM_TAB_STATISTIC and CLICK_BOTTOM_TAB_STATISTIC.
    /// </summary>
    public const string APP_CLICK_BOTTOM_TAB_STATISTIC = "APP_CLICK_BOTTOM_TAB_STATISTIC"; // Appstore底部tab页面点击统计
    public const string JUMP_INNER_NEW_PAGE = "JUMP_INNER_NEW_PAGE"; // Appstore跳转内容详情页统计

    /// <summary>
    /// These two values, like JUMP_INNER_NEW_PAGE, omit the _STATISTIC suffix; use them exactly as
    /// written.
    /// </summary>
    public const string VR_APPSTORE_BUTTON_CLICK = "VR_APPSTORE_BUTTON_CLICK"; //Appstore按钮点击统计
    public const string APP_DOWNLOAD_FINISH = "APP_DOWNLOAD_FINISH"; //Appstore安装完成统计
}
