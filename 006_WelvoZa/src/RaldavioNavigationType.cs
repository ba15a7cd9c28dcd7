/// <summary>
/// 吉祥物导航所在的页面
/// </summary>
public enum RaldavioNavigationType
{
    SplashNavi,
    ChanelNavi,
}
