/// <summary>
/// 业务名称：BusinessManager 按此登记和查找业务
/// </summary>
public enum BusinessName
{
    /// <summary>
    /// Values follow declaration order starting at 0, so inserting or reordering a member changes
    /// the number of every member after it.
    /// </summary>
    LoginBusiness,
    LocalDataBusiness,
    HistoryBusiness,
    SettingsBusiness,
    MovieDataBusiness,
    TheatreBusiness,
    StatisticBusiness,
    SearchBusiness,
    TextBusiness,
    AppStoreBusiness,
    AppManagerBusiness,
    LivingBusiness,
    MoreFilterBussiness,
    PaymentBusiness,
    CloudOnSchoolBusiness,
    CloudMovieDataBusiness,
    RecommendBusiness,
}
