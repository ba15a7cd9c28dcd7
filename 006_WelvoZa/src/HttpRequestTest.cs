/*
 * Manual test harness for the request layer. Update polls the keyboard each frame: pressing A
 * sends a barrage message and C queries barrages for a fixed content and time range, both with
 * empty response handlers. The other helpers log suggestion, search and video detail results, or
 * load a texture into the RawImage through RequestCenter, which also sends download statistics.
 */
using WelvoZa;
using IxvoRa.Method;
using LorroLin;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class HttpRequestTest : MonoBehaviour
{
    /// <summary>
    /// Target of both texture loaders; it must be assigned before a load succeeds, or setting its
    /// texture throws.
    /// </summary>
    public RawImage image;
    private List<string> paths = new List<string>();
    private int index = 0;

    void Start()
    {
        paths.Add("https://ss0.bdstatic.com/70cFvHSh_Q1YnxGkpoWK1HF6hhy/it/u=1362202009,4095516207&fm=15&gp=0.jpg");
        paths.Add("https://timgsa.baidu.com/timg?image&quality=80&size=b9999_10000&sec=1597645557770&di=67456e751510de8ea1168a8791951538&imgtype=0&src=http%3A%2F%2Fa2.att.hudong.com%2F36%2F48%2F19300001357258133412489354717.jpg");
        paths.Add("https://timgsa.baidu.com/timg?image&quality=80&size=b9999_10000&sec=1597645712444&di=d04cbd121da04fff62f9e57a3e166ba4&imgtype=0&src=http%3A%2F%2Fa1.att.hudong.com%2F05%2F00%2F01300000194285122188000535877.jpg");
        paths.Add("http://media.example:8080/publish/poms/image/1501/464/592/202002191540_23_H169_1080.webp");
        paths.Add("https://timgsa.baidu.com/timg?image&quality=80&size=b9999_10000&sec=1597645744701&di=609515fddb40960844b667c38555ebfb&imgtype=0&src=http%3A%2F%2Ffile02.16sucai.com%2Fd%2Ffile%2F2014%2F0829%2F372edfeb74c3119b666237bd4af92be5.jpg");
        paths.Add("https://timgsa.baidu.com/timg?image&quality=80&size=b9999_10000&sec=1597645762842&di=ba7bfb66912591658b42bbb9e1c2fd52&imgtype=0&src=http%3A%2F%2Fa3.att.hudong.com%2F55%2F22%2F20300000929429130630222900050.jpg");

        SuggestRequest suggestRequest = new WelvoZa.SuggestRequest();
        suggestRequest.appVersion = "1.0.5";
        suggestRequest.SuggestWords = "元气";
        suggestRequest.msisdn = "123456789";
        suggestRequest.packId = "1004901";
        suggestRequest.sid = System.Guid.NewGuid().ToString();
        suggestRequest.appVersion = Application.version;

        SearchRequest searchRequest = new SearchRequest("1", "元气少女");
        searchRequest.isCorrectWord = "1";
        searchRequest.isTonkenSearch = "0";
        searchRequest.type = "0";
        searchRequest.searchScene = "10";
        searchRequest.msisdn = "0";
        searchRequest.perPageSize = "5";
    }

    void Update()
    {
        // Both keys are checked every frame, so pressing A and C in the same frame sends first and
        // then searches.
        if (Input.GetKeyDown(KeyCode.A))
        {
            SendBarrage();
        }
        if (Input.GetKeyDown(KeyCode.C))
        {
            GetSearchBarrageInfo();
        }
    }

    /// <summary>
    /// Logs every suggested word, then every highlighted word; failures go to an empty error
    /// handler.
    /// </summary>
    private void AssociateSearch(SuggestRequest suggestRequest)
    {
        WelvoZa.MobileRequest.AssociateSearch(suggestRequest, (model) =>
        {
            foreach (var word in model.suggestList)
            {
                MGPLogger.LogInfo("联想词汇" + word);
            }
            foreach (var word in model.highLightList)
            {
                MGPLogger.LogInfo("高亮词汇" + word);
            }
        }, (error) =>
        {
        });
    }

    private void GetSearchInfo(SearchRequest searchRequest)
    {
        // No failure callback is given, so only successful searches are logged.
        WelvoZa.MobileRequest.GetSearchInfo(searchRequest, (model) =>
        {
            foreach (var info in model.contentInfoList)
            {
                MGPLogger.LogInfo("搜索内容：" + info.shortMediaAsset.name);
            }
        }, null);
    }

    private void GetVideoContentData(string contentID)
    {
        WelvoZa.MobileRequest.GetVideoDetailData(contentID, (model) =>
         {
             MGPLogger.LogError("播放信息介绍：" + model.Detail);
         });
    }

    private void GetSearchBarrageInfo()
    {
        // Queries barrages for the same cid and numid that SendBarrage posts to, over start time 0
        // to end time 107.
        var request = new SearchBarrageRequest();
        request.numid = "697795010";
        request.cid = "697795005";
        request.starttime = "0";
        request.endtime = "107";
        request.uid = "0";
        WelvoZa.MobileRequest.SearchBarrage(request, (model) =>
        {

        });
    }

    private void SendBarrage()
    {
        // Posts a fixed message at play time 106, inside the 0 to 107 range searched by
        // GetSearchBarrageInfo.
        var request = new SendBarrageRequest();
        request.uid = "999552294";
        request.cid = "697795005";
        request.numid = "697795010";
        request.msg = "这是一条我发的弹幕";
        request.playtime = "106";
        request.textsize = "18";
        request.type = "6";
        WelvoZa.MobileRequest.SendBarrage(request, (model) =>
        {

        });
    }
    IEnumerator GetSalePrice(List<SalePriceRequest> salePriceRequest)
    {
        yield return default;
    }

    public void pushToIAPPay()
    {
    }


    IEnumerator GetTexture(string path)
    {
        // Returns the enumerator for the caller to run as a coroutine; the download timer in
        // RequestCenter starts at this call.
        return RequestCenter.GetTexture(path, (texture) =>
        {
            image.texture = texture;
        }, (error) =>
        {
            MGPLogger.LogError(error);
        }, true);
    }

    /// <summary>
    /// 获取纹理
    /// </summary>
    /// <param name="path"></param>
    public void PromiseGetTexture(string path)
    {
        // Loads with caching enabled and no failure callback; only a successful texture is
        // applied.
        RequestCenter.GetTexture(path, (texture) =>
        {
            image.texture = texture;
        }, null, true);
    }
}
