/*
 * Requests recommendations for the current video by its contId and source name, and forwards the
 * result or the RestException to the optional callbacks, either of which may be null.
 */
using WelvoZa;

public class RecommendBusiness : BusinessBase
{
    //获取推荐数据
    public void GetRecommenderData(System.Action<MovieRecommendModel> OnGetRecommend,
        System.Action<ZalteRia.RestException> OnGeetRecommednFaild)
    {
        var v = VideoSourceAdapter.GetCurrentVideo();
        LauncherRequest.MovieRecommend(v.contId, v.sourceEnum.ToString(), (res) =>
        {
            OnGetRecommend?.Invoke(res);
        }, (res) =>
        {
            OnGeetRecommednFaild?.Invoke(res);
        });
    }
}
