/*
 * Share destinations numbered from 1; ShareClickEvent maps each one except TO_DESKTOP to a path
 * string.
 */
namespace SolvaLin
{
    public enum SharePathEnum
    {
        MOMENTS = 1,
        WECHAT_FRIEND = 2,
        QQ = 3,
        QZONE = 4,
        SINA_WEIBO = 5,
        COPY_URL = 6,
        TO_DESKTOP = 7
    }
}
