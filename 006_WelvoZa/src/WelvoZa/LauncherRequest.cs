/*
 * Builds and sends the client's HTTP calls for remote configuration, package info, search, play
 * history, an app store, live TV listings and orders, and hands back the Unity Coroutine that
 * drives each request. Many methods simply forward to MobileRequest, aliased here as VRRequest.
 * The others build a URL from a base address on ClassFactory's dataSetting (GetServerUrl,
 * GetSearchServerUrl or GetAppMarketServerUrl) plus a path and query. They then build a request on
 * the shared restClient and call Send with a success lambda and an error lambda. The success
 * lambda unwraps the BaseResponseEntity, passing its Body or a field of it to the caller, and
 * transport errors reach failed unchanged. The static state these methods read is Domain,
 * ConfigUri and tempChannelDic.
 */
using System;
using System.Collections.Generic;
using LitJson;
using ZalteRia;
using IxvoRa.Class;
using IxvoRa.Json;
using UnityEngine;
using UnityEngine.Networking;
using VRRequest = WelvoZa.MobileRequest;
using LivingShowPostDataModel = LivingNoticePostData;
using CheckOrderRequest = CheckOrderInfoRequest;
using PlayerTypeDataModel = WelvoZa.PlayerCfgModel;

namespace WelvoZa
{
    /// <summary>
    /// Static, so every method is called without an instance. All requests built here share the
    /// single restClient and dataSetting held by the ClassFactory singleton.
    /// </summary>
    public static class LauncherRequest
    {
        #region 请求网路地址配置

        /// <summary>
        /// Maps each ChannelType to its ChannelCategoryData, from which SearchChannelContent takes
        /// packId and contDisplayType. It is static, so every search sees the same entries, and an
        /// entry must exist for a channel before that channel is searched.
        /// </summary>
        private static Dictionary<ChannelType, ChannelCategoryData> tempChannelDic = new Dictionary<ChannelType, ChannelCategoryData>();

        /// <summary>
        /// Base path of the settings batch endpoint. GetPlayCfg, GetPlayerCfg, GetProductPkgConfig
        /// and GetVideoDetailData each add a final segment naming the settings block they want. It
        /// is a mutable static, so assigning it changes the URL of every such request built
        /// afterwards.
        /// </summary>
        public static string ConfigUri = "/app-management/v1/staticcache/settings-batch/203023"; //tvos配置请求链接地址

        /// <summary>
        /// Placed in front of the server URL in the configuration and package URLs below. Because
        /// it is const, its value is compiled into every caller that reads it.
        /// </summary>
        public const string Domain = "";
        
        public const string Media8KPageID = "75169aabcd834264a0dca3a112531619";

        #endregion

        //获取支付方式
        public static Coroutine GetPayTypeCfgData(Action<PayInfo> success, Action<RestException> failed)
        {
            // Pure pass-through to MobileRequest. URL, config and response unwrapping are all
            // handled there, and the PayInfo it yields goes straight to success.
            return VRRequest.GetPayTypeCfgData(success, failed);
        }

        //获取playCfg的数据
        public static Coroutine GetPlayCfg(Action<PlayCfg> success, Action<RestException> failed)
        {
            // URL is Domain + server URL + ConfigUri + "/Play", so the last path segment selects
            // the Play settings block of the batch endpoint.
            var Url = (Domain + Singleton<ClassFactory>.Instance.dataSetting.GetServerUrl() + ConfigUri) +
                "/Play";
            // This method takes no RequestConfig parameter, so it always uses the default config.
            var config = RequestConfig.DefaultConfig();
            var post =
                (CommonRequest<string, BaseResponseEntity<PlayCfgModel>>)Singleton<ClassFactory>.Instance.restClient
                    .BuildRequest<BaseResponseEntity<PlayCfgModel>>(RestMethod.Get, Url, config);
            // Passes only the playCfg field of the response body. A null entity or body gives
            // success a null instead of calling failed, so callers must handle null.
            post.Send((body) => { success?.Invoke(body?.Body?.playCfg); }, (error) => { failed?.Invoke(error); });
            // The returned Coroutine lets a caller yield on the request from its own coroutine or
            // stop it.
            return post?.coroutine;
        }


        //获取playerCfg的数据
        public static Coroutine GetPlayerCfg(Action<PlayerCfg> success, Action<RestException> failed)
        {
            // Same settings batch endpoint as GetPlayCfg, with the "/Dev_Player" segment.
            // GetVideoDetailData requests this same URL but returns the whole model instead of one
            // field.
            var Url = (Domain + Singleton<ClassFactory>.Instance.dataSetting.GetServerUrl() + ConfigUri) +
                "/Dev_Player";
            var config = RequestConfig.DefaultConfig();
            var post =
                (CommonRequest<string, BaseResponseEntity<PlayerCfgModel>>)Singleton<ClassFactory>.Instance.restClient
                    .BuildRequest<BaseResponseEntity<PlayerCfgModel>>(RestMethod.Get, Url, config);
            // Only the playerCfg field of PlayerCfgModel is passed on. A missing body gives
            // success a null.
            post.Send((body) => { success?.Invoke(body?.Body?.playerCfg); }, (error) => { failed?.Invoke(error); });
            return post?.coroutine;
        }


        //获取子包统计
        public static Coroutine GetProductPkgConfig(Action<ProductPkgDataModel> success, Action<RestException> failed)
        {
            // Builds the settings batch URL with the "/ProductPkg" segment.
            string url = (Domain + Singleton<ClassFactory>.Instance.dataSetting.GetServerUrl() + ConfigUri) + "/ProductPkg";
            var config = RequestConfig.DefaultConfig();
            // The response is read as SearchPkgIdsModel. Only its ProductPkg member, a
            // ProductPkgDataModel, is passed to success.
            var post = (CommonRequest<string, BaseResponseEntity<SearchPkgIdsModel>>) Singleton<ClassFactory>.Instance.restClient.BuildRequest<BaseResponseEntity<SearchPkgIdsModel>>(RestMethod.Get, url, config);
            post.Send((body) =>
            {
                success?.Invoke(body?.Body?.ProductPkg);
            }, (error) =>
            {
                failed?.Invoke(error);
            });
            return post?.coroutine;
        }

        public static Coroutine GetProductPkgInfo(Action<ProductPkgInfoModel> success, Action<RestException> failed)
        {
            // Uses the apps-info static cache path instead of ConfigUri. The whole body is passed
            // on unchanged.
            string url = Domain + Singleton<ClassFactory>.Instance.dataSetting.GetServerUrl() + "/app-management/v1/apps-info/staticcache/infos/203023";
            var config = RequestConfig.DefaultConfig();
            var post = (CommonRequest<string, BaseResponseEntity<ProductPkgInfoModel>>) Singleton<ClassFactory>.Instance.restClient.BuildRequest<BaseResponseEntity<ProductPkgInfoModel>>(RestMethod.Get, url, config);
            post.Send((body) => 
            {
                success?.Invoke(body?.Body);
            }, (error) => 
            {
                failed?.Invoke(error);
            });
            return post?.coroutine;
        }
        
        public static Coroutine GetProductPkgListConfig(Action<List<ProductPkgListCfg>> success, Action<RestException> failed)
        {
            // Page list endpoint for product packages. The body is read directly as a list, so
            // success gets the list itself, or null if the body is missing.
            string url = Domain + Singleton<ClassFactory>.Instance.dataSetting.GetServerUrl() + "/app-management/product-package/page-list/203023";
            var config = RequestConfig.DefaultConfig();
            var post = (CommonRequest<string, BaseResponseEntity<List<ProductPkgListCfg>>>) Singleton<ClassFactory>.Instance.restClient.BuildRequest<BaseResponseEntity<List<ProductPkgListCfg>>>(RestMethod.Get, url, config);
            post.Send((body) =>
            {
                success?.Invoke(body?.Body);
            }, (error) =>
            {
                failed?.Invoke(error);
            });
            return post?.coroutine;
        }

        //获取SVIP订阅状态
        public static Coroutine InitSubscriptsData(Action<GetSubscriptsDataModel> success, Action<RestException> failed, RequestConfig config = null)
        {
            // Forwards the config unchanged, even when it is null. Any default is chosen inside
            // MobileRequest.
            return VRRequest.GetSubscriptsData(success, failed, config);
        }

        //获取Vip订阅页的页面数据
        public static Coroutine GetFreeVipPageData(string freeVipPageId, Action<PageModel> success, Action<RestException> failed, RequestConfig config = null)
        {
            return VRRequest.GetFreeVipPageData(freeVipPageId, success, failed, config);
        }

        //发送订阅Vip的上下行消息
        public static Coroutine SendFreeVipMessage(string tempKey, Action<MessageDataModel> success, Action<RestException> failed, RequestConfig config = null)
        {
            return VRRequest.SendFreeVipMessage(tempKey, success, failed, config);
        }


        /// <summary>
        /// 获取更多的筛选标签的数据
        /// </summary>
        /// <param name="searchRequest"></param>
        /// <param name="success"></param>
        /// <param name="failed"></param>
        /// <param name="config"></param>
        /// <returns></returns>
        public static Coroutine GetMoreFilterLevelPageContent(MoreFilterSearchRequest searchRequest,
            Action<MoreFilterSearchModel> success, Action<RestException> failed, RequestConfig config = null)
        {
            // Placeholders are filled by position, not in the order they appear in the query:
            // {0}=channel as contDisplayType, {1}=pageStart, {2}=mediaChu, {3}=packId,
            // {4}=mediaShape, {5}=APP_VERSION, {6}=pageCount as pageNum. For example packId "p",
            // channel "c", pageStart 0 and pageCount 20 give
            // "?packId=p&contDisplayType=c&...&pageStart=0&pageNum=20&appVersion=...&ct=vr".
            string uri = Singleton<ClassFactory>.Instance.dataSetting.GetSearchServerUrl() + "/search/vr/category" +
                         string.Format(
                             "?packId={3}&contDisplayType={0}&mediaShape={4}&mediaChu={2}&pageStart={1}&pageNum={6}&appVersion={5}&ct=vr",
                             searchRequest.channel, searchRequest.pageStart,
                             searchRequest.mediaChu, searchRequest.packId,
                             searchRequest.mediaShape,
                             Singleton<ClassFactory>.Instance.dataSetting.CurrentDataSetting().APP_VERSION,
                             searchRequest.pageCount);

            // Each category entry is added as "&key=value" in the dictionary's enumeration order.
            // Neither key nor value is escaped here. A null or empty dictionary adds nothing.
            if (null != searchRequest.categories && searchRequest.categories.Count > 0)
            {
                foreach (var key in searchRequest.categories.Keys)
                {
                    uri += string.Format("&{0}={1}", key, searchRequest.categories[key]);
                }
            }

            // mediaMovieForm must be non-null, because Equals is called on it. The mediaMovieForm
            // and order parameters are only added for exactly "VR" or "3D"; for any other value
            // both are left out of the query.
            if (searchRequest.mediaMovieForm.Equals("VR") || searchRequest.mediaMovieForm.Equals("3D"))
            {
                uri += string.Format("&mediaMovieForm={0}&order={1}", searchRequest.mediaMovieForm,
                    searchRequest.order);
            }

            // A caller's config is used as given, and a null config falls back to DefaultConfig().
            config = config == null ? RequestConfig.DefaultConfig() : config;
            var post = (CommonRequest<string, BaseResponseEntity<MoreFilterSearchModel>>)Singleton<ClassFactory>.Instance.restClient.BuildRequest<BaseResponseEntity<MoreFilterSearchModel>>(RestMethod.Get, uri, config);
            post.Send((body) =>
            {
                success?.Invoke(body?.Body);
            }, (error) =>
            {
                failed?.Invoke(error);
            });
            return post?.coroutine;
        }

        /// <summary>
        /// 获取日历的直播信息
        /// </summary>
        /// <param name="contentId"></param>
        /// <param name="success"></param>
        /// <param name="failed"></param>
        /// <param name="config"></param>
        /// <returns></returns>
        public static Coroutine GetContentInfo(string contentId, 
            Action<VideoDetailModel> success, Action<RestException> failed, RequestConfig config = null)
        {
            // Fetches the item's details through MobileRequest's video detail request, keyed by
            // contentId.
            return VRRequest.GetVideoDetailData(contentId, success, failed, config);
        }

        /// <summary>
        /// 获取关联影片的支持
        /// </summary>
        /// <param name="pId"></param>
        /// <param name="programType"></param>
        /// <param name="success"></param>
        /// <param name="failed"></param>
        /// <param name="config"></param>
        /// <returns></returns>
        public static Coroutine MovieRecommend(string pId, string programType,
            Action<MovieRecommendModel> success, Action<RestException> failed, RequestConfig config = null)
        {
            // Yields server URL +
            // "recommend/search/vr/v1/recommend-vr-related/{pId}?programType={programType}&clientId={SDKCEId}".
            // For example pId "42" and programType "movie" end in
            // ".../recommend-vr-related/42?programType=movie&clientId=...". pId and programType
            // are inserted without escaping.
            var uri = Singleton<ClassFactory>.Instance.dataSetting.GetServerUrl() +
                      "recommend/search/vr/v1/recommend-vr-related/" + $"{pId}" + string.Format("?programType={0}&clientId={1}", programType,
                          Singleton<ClassFactory>.Instance.dataSetting.CurrentDataSetting().SDKCEId);
            config = config == null ? RequestConfig.DefaultConfig() : config;
            var post = (CommonRequest<string, BaseResponseEntity<MovieRecommendModel>>)Singleton<ClassFactory>.Instance.restClient.BuildRequest<BaseResponseEntity<MovieRecommendModel>>(RestMethod.Get, uri, config);
            post.Send((body) =>
            {
                success?.Invoke(body?.Body);
            }, (error) =>
            {
                failed?.Invoke(error);
            });
            return post?.coroutine;
        }

        /// <summary>
        /// 搜索频道的内容（新版）
        /// </summary>
        /// <param name="channelType"></param>
        /// <param name="condition"></param>
        /// <param name="success"></param>
        /// <param name="failed"></param>
        /// <param name="config"></param>
        /// <returns></returns>
        public static Coroutine SearchChannelContent(ChannelType channelType, ChannelSearchRequest condition,
            Action<MoreFilterSearchModel> success, Action<RestException> failed, RequestConfig config = null)
        {
            // tempChannelDic must already contain channelType, or the Dictionary indexer throws
            // KeyNotFoundException before any request is built. packId and contDisplayType come
            // from that entry, and every other filter comes from condition in placeholder order
            // {0} to {10}.
            string uri = Singleton<ClassFactory>.Instance.dataSetting.GetSearchServerUrl() + "/search/vr/category" +
                         string.Format(
                             "?packId={0}&mediaType={1}&contDisplayType={2}&payType={3}&mediaArea={4}&mediaShape={5}&mediaYear={6}&mediaChu={7}&pageStart={8}" +
                             "&rankingType={9}&pageNum={10}",
                             tempChannelDic[channelType].packId, condition.mediaType,
                             tempChannelDic[channelType].contDisplayType, condition.payType,
                             condition.mediaArea, condition.mediaShape,
                             condition.mediaYear, condition.mediaChu, condition.pageStart, condition.rankingType, condition.pageNum);

            // Same null-config fallback as the other hand-built requests.
            config = config == null ? RequestConfig.DefaultConfig() : config;
            var post = (CommonRequest<string, BaseResponseEntity<MoreFilterSearchModel>>)Singleton<ClassFactory>.Instance.restClient.BuildRequest<BaseResponseEntity<MoreFilterSearchModel>>(RestMethod.Get, uri, config);
            post.Send((body) =>
            {
                success?.Invoke(body?.Body);
            }, (error) =>
            {
                failed?.Invoke(error);
            });
            return post?.coroutine;
        }
        
        /// <summary>
        /// 联想搜索
        /// </summary>
        /// <param name="suggestRequest"></param>
        /// <param name="success"></param>
        /// <param name="failed"></param>
        /// <param name="config"></param>
        /// <returns></returns>
        public static Coroutine AssociateSearch(SuggestRequest suggestRequest, Action<SuggestModel> success,
            Action<RestException> failed, RequestConfig config = null)
        {
            // Suggestion search is delegated to MobileRequest with the request and config
            // unchanged.
            return VRRequest.AssociateSearch(suggestRequest, success, failed, config);
        }

        public static Coroutine Search(SearchRequest searchRequest, System.Action<SearchModel> success, System.Action<RestException> failed,
            RequestConfig config = null)
        {
            // Full search is delegated to MobileRequest's GetSearchInfo.
            return VRRequest.GetSearchInfo(searchRequest, success, failed, config);
        }

        public static Coroutine SearchHotWord(Action<HotwordModel> success, Action<RestException> failed = null,
            RequestConfig config = null)
        {
            // failed defaults to null here. A caller may pass only success, and errors are then
            // silently dropped by the ?.Invoke in MobileRequest's callbacks.
            return VRRequest.GetSearchHotWord(success, failed, config);
        }

        public static Coroutine GetHistoryList(int indexer, Action<List<PlayHistoryModel>, int> success, Action<RestException> failed,
            RequestConfig config = null)
        {
            // Paging uses a fixed page size of 10: the start offset is indexer * 10. For example
            // indexer 2 requests start "20" with count "10". The path tail comes from
            // GetPlayHistoryRequest.ToStringUri.
            var getRequest = new GetPlayHistoryRequest((indexer * 10).ToString(), "10");
            string uri = Singleton<ClassFactory>.Instance.dataSetting.GetServerUrl() + "private/uic_new/user-play-history/" +
                         getRequest.ToStringUri(getRequest);
            // History calls use DefaultConfig(true) instead of the parameterless default when no
            // config is given.
            config = config == null ? RequestConfig.DefaultConfig(true) : config;
            var post = (CommonRequest<string, BaseResponseEntity<PlayHistoryResponseModel>>)Singleton<ClassFactory>.Instance.restClient.BuildRequest<BaseResponseEntity<PlayHistoryResponseModel>>(RestMethod.Get, uri, config);
            post.Send((body) =>
            {
                var response = body?.Body;
                // Both branches call success. The else branch uses ?. so that a null response
                // gives a null list instead of throwing. failed is reached only through the error
                // callback, never because isSuccess() returned false. indexer is passed back so
                // the caller can tell which page arrived.
                if (null != response && response.isSuccess())
                {
                    success?.Invoke(response.PlayHistoryList, indexer);
                }
                else
                {
                    success?.Invoke(response?.PlayHistoryList, indexer);
                }
            }, (Error) =>
            {
                failed?.Invoke(Error);
            });
            return post?.coroutine;
        }

        public static Coroutine GetPlayHistoryList(int indexer, Action<List<PlayHistoryModel>, int> success, Action<RestException> failed,
            RequestConfig config = null)
        {
            // Same endpoint as GetHistoryList, but with a page size of 100. For example indexer 3
            // requests start "300" with count "100".
            var maxIndex = 100;
            var getRequest = new GetPlayHistoryRequest((indexer * maxIndex).ToString(), maxIndex.ToString());
            string uri = Singleton<ClassFactory>.Instance.dataSetting.GetServerUrl() + "private/uic_new/user-play-history/" +
                         getRequest.ToStringUri(getRequest);
            config = config == null ? RequestConfig.DefaultConfig(true) : config;
            var post = (CommonRequest<string, BaseResponseEntity<PlayHistoryResponseModel>>)Singleton<ClassFactory>.Instance.restClient.BuildRequest<BaseResponseEntity<PlayHistoryResponseModel>>(RestMethod.Get, uri, config);
            post.Send((body) =>
            {
                var response = body?.Body;
                // As in GetHistoryList, success receives the list whether or not isSuccess()
                // holds, and a null response gives a null list.
                if (null != response && response.isSuccess())
                {
                    success?.Invoke(response.PlayHistoryList, indexer);
                }
                else
                {
                    success?.Invoke(response?.PlayHistoryList, indexer);
                }
            }, (Error) =>
            {
                failed?.Invoke(Error);
            });
            return post?.coroutine;
        }

        public static Coroutine SendHistory(AddPlayHistoryRequest addPlayHistoryRequest, Action<bool> success, Action<RestException> failed,
            RequestConfig config = null)
        {
            // Delegated to MobileRequest. success receives only a bool outcome.
            return VRRequest.AddPlayHistory(addPlayHistoryRequest, success, failed, config);
        }

        #region APPSTORE应用商店请求

        /// <summary>
        /// 获取应用商店的楼层布局内容
        /// </summary>
        /// <param name="uri"></param>
        /// <param name="success">成功回调</param>
        /// <param name="failed">失败回调</param>
        /// <param name="config">请求配置</param>
        /// <returns></returns>
        public static Coroutine GetAppStorePreassemble(string uri,
            Action<AppStorePreassembleModel> success, Action<RestException> failed,
            RequestConfig config = null)
        {
            // The caller's uri is added directly after "vr-appstore/appPreassemble/list" with no
            // separator added here, so it must include its own leading "?" or "/" as needed.
            string AppMarket = Singleton<ClassFactory>.Instance.dataSetting.GetAppMarketServerUrl() +
                               "vr-appstore/appPreassemble/list";
            AppMarket += uri;
            config = config == null ? RequestConfig.DefaultConfig() : config;
            var post = (CommonRequest<string, BaseResponseEntity<AppStorePreassembleModel>>)Singleton<ClassFactory>.Instance.restClient.BuildRequest<BaseResponseEntity<AppStorePreassembleModel>>(RestMethod.Get, AppMarket, config);
            post.Send((body) =>
            {
                success?.Invoke(body?.Body);
            }, (Error) =>
            {
                failed?.Invoke(Error);
            });
            return post?.coroutine;
        }

        /// <summary>
        /// 获取应用商店类型列表
        /// </summary>
        /// <param name="uri"></param>
        /// <param name="success">成功回调</param>
        /// <param name="failed">失败回调</param>
        /// <param name="config">请求配置</param>
        /// <returns></returns>
        public static Coroutine GetAppStoreTypeList(string uri,
            Action<List<AppStoreGetTypeListModel>> success, Action<RestException> failed,
            RequestConfig config = null)
        {
            // Same pattern as GetAppStorePreassemble: uri is added straight after the
            // "appType/getList" path with nothing inserted between.
            string AppMarket = Singleton<ClassFactory>.Instance.dataSetting.GetAppMarketServerUrl() +
                               "vr-appstore/appType/getList";
            AppMarket += uri;
            config = config == null ? RequestConfig.DefaultConfig() : config;
            var post = (CommonRequest<string, BaseResponseEntity<List<AppStoreGetTypeListModel>>>)Singleton<ClassFactory>.Instance.restClient.BuildRequest<BaseResponseEntity<List<AppStoreGetTypeListModel>>>(RestMethod.Get, AppMarket, config);
            post.Send((body) =>
            {
                success?.Invoke(body?.Body);
            }, (Error) =>
            {
                failed?.Invoke(Error);
            });
            return post?.coroutine;
        }

        /// <summary>
        /// 获取分页应用列表
        /// </summary>
        /// <param name="appStorePagelistRequest">请求体</param>
        /// <param name="success">成功回调</param>
        /// <param name="failed">失败回调</param>
        /// <param name="config">请求配置</param>
        /// <returns></returns>
        public static Coroutine GetAppPageList(AppStorePagelistRequest appStorePagelistRequest,
            Action<AppStorePagelistModel> success, Action<RestException> failed,
            RequestConfig config = null)
        {
            string AppMarket = Singleton<ClassFactory>.Instance.dataSetting.GetAppMarketServerUrl() +
                               "vr-appstore/appBaseInfo/pagelist";
            // Whatever AppStorePagelistRequest.ToString returns is added directly to the path.
            // Unlike AppStoreGetAppVersionInfo, no "?" is inserted here.
            AppMarket += appStorePagelistRequest.ToString();
            config = config == null ? RequestConfig.DefaultConfig() : config;
            var post = (CommonRequest<string, BaseResponseEntity<AppStorePagelistModel>>)Singleton<ClassFactory>.Instance.restClient.BuildRequest<BaseResponseEntity<AppStorePagelistModel>>(RestMethod.Get, AppMarket, config);
            post.Send((body) =>
            {
                success?.Invoke(body?.Body);
            }, (Error) =>
            {
                failed?.Invoke(Error);
            });
            return post?.coroutine;
        }

        /// <summary>
        /// 获取分页应用列表
        /// </summary>
        /// <param name="appStorePagelistRequest">请求体</param>
        /// <param name="success">成功回调</param>
        /// <param name="failed">失败回调</param>
        /// <param name="config">请求配置</param>
        /// <returns></returns>
        public static Coroutine GetAppPageList(AppStorePagelistRequest appStorePagelistRequest,
            Action<AppStorePagelistModel, string> success, Action<RestException> failed,
            RequestConfig config = null)
        {
            string AppMarket = Singleton<ClassFactory>.Instance.dataSetting.GetAppMarketServerUrl() +
                               "vr-appstore/appBaseInfo/pagelist";
            // Same URL as the other GetAppPageList overload. This overload differs only in what it
            // passes to success.
            AppMarket += appStorePagelistRequest.ToString();
            config = config == null ? RequestConfig.DefaultConfig() : config;
            var post = (CommonRequest<string, BaseResponseEntity<AppStorePagelistModel>>)Singleton<ClassFactory>.Instance.restClient.BuildRequest<BaseResponseEntity<AppStorePagelistModel>>(RestMethod.Get, AppMarket, config);
            post.Send((body) =>
            {
                // Passes the request's type back with the page. The lambda captures
                // appStorePagelistRequest, so one handler can tell which type a page belongs to
                // even when several requests are in flight.
                success?.Invoke(body?.Body, appStorePagelistRequest.type);
            }, (Error) =>
            {
                failed?.Invoke(Error);
            });
            return post?.coroutine;
        }

        /// <summary>
        /// 获取应用详情
        /// </summary>
        /// <param name="appStoreGetAppDetailByPackageIdRequest">请求体</param>
        /// <param name="success">成功回调</param>
        /// <param name="failed">失败回调</param>
        /// <param name="config">请求配置</param>
        /// <returns></returns>
        public static Coroutine GetAppDetailedInfo(AppStoreGetAppDetailByPackageIdRequest appStoreGetAppDetailByPackageIdRequest,
            Action<List<AppStoreGetAppDetailByPackageIdModel>> success, Action<RestException> failed,
            RequestConfig config = null)
        {
            string AppMarket = Singleton<ClassFactory>.Instance.dataSetting.GetAppMarketServerUrl() +
                               "vr-appstore/appPackage/batchSearch";
            // The package lookup query is the request's ToString output, added directly to the
            // batchSearch path.
            AppMarket += appStoreGetAppDetailByPackageIdRequest.ToString();
            config = config == null ? RequestConfig.DefaultConfig() : config;
            var post = (CommonRequest<string, BaseResponseEntity<List<AppStoreGetAppDetailByPackageIdModel>>>)Singleton<ClassFactory>.Instance.restClient.BuildRequest<BaseResponseEntity<List<AppStoreGetAppDetailByPackageIdModel>>>(RestMethod.Get, AppMarket, config);
            post.Send((body) =>
            {
                success?.Invoke(body?.Body);
            }, (Error) =>
            {
                failed?.Invoke(Error);
            });
            return post?.coroutine;
        }

        /// <summary>
        /// 猜你想玩的应用商店
        /// </summary>
        /// <param name="cid">内容ID</param>
        /// <param name="deviceName">设备名称</param>
        /// <param name="success">成功回调</param>
        /// <param name="failed">失败回调</param>
        /// <param name="config">请求配置</param>
        /// <returns></returns>
        public static Coroutine GetAppRecommendOnPlaying(string cid, string deviceName,
            Action<List<AppStoreGetAppRecommendOnPlayingModel>> success, Action<RestException> failed,
            RequestConfig config = null)
        {
            // Format "{0}{1}/{2}" gives base + "vr-appstore/appRecommend/get/" + cid + "/" +
            // deviceName. For example cid "c1" and deviceName "d1" end in
            // ".../appRecommend/get/c1/d1".
            string AppMarket = string.Format("{0}{1}/{2}",
                Singleton<ClassFactory>.Instance.dataSetting.GetAppMarketServerUrl() +
                "vr-appstore/appRecommend/get/", cid, deviceName);
            config = config == null ? RequestConfig.DefaultConfig() : config;
            var post = (CommonRequest<string, BaseResponseEntity<List<AppStoreGetAppRecommendOnPlayingModel>>>)Singleton<ClassFactory>.Instance.restClient.BuildRequest<BaseResponseEntity<List<AppStoreGetAppRecommendOnPlayingModel>>>(RestMethod.Get, AppMarket, config);
            post.Send((body) =>
            {
                success?.Invoke(body?.Body);
            }, (Error) =>
            {
                failed?.Invoke(Error);
            });
            return post?.coroutine;
        }

        /// <summary>
        /// 获取下载地址
        /// </summary>
        /// <param name="vid"></param>
        /// <param name="success">成功回调</param>
        /// <param name="failed">失败回调</param>
        /// <param name="config">请求配置</param>
        /// <returns></returns>
        public static Coroutine AppStoreGetAppAddress(string vid,
            Action<JsonData> success, Action<RestException> failed,
            RequestConfig config = null)
        {
            // vid is added as the only query value, without escaping.
            string AppMarket = Singleton<ClassFactory>.Instance.dataSetting.GetAppMarketServerUrl() +
                               "vr-appstore/appFile/getAddress" + "?vid=" + vid;
            config = config == null ? RequestConfig.DefaultConfig() : config;
            // The body is kept as LitJson JsonData instead of a typed model, so the caller reads
            // the address fields itself.
            var post = (CommonRequest<string, BaseResponseEntity<JsonData>>)Singleton<ClassFactory>.Instance.restClient.BuildRequest<BaseResponseEntity<JsonData>>(RestMethod.Get, AppMarket, config);

            post.Send((body) =>
            {
                success?.Invoke(body?.Body);
            }, (Error) =>
            {
                failed?.Invoke(Error);
            });
            return post?.coroutine;
        }

        /// <summary>
        /// 更新列表最下方版本信息
        /// </summary>
        /// <param name="appStoreGetAppNewVersionInfoRequest">请求体</param>
        /// <param name="success">成功回调</param>
        /// <param name="failed">失败回调</param>
        /// <param name="config">请求配置</param>
        /// <returns></returns>
        public static Coroutine AppStoreGetAppVersionInfo(AppStoreGetAppNewVersionInfoRequest appStoreGetAppNewVersionInfoRequest,
            Action<List<NewRecoderModel>> success, Action<RestException> failed,
            RequestConfig config = null)
        {
            // Unlike the other app store list calls, this one inserts "?" itself, so the request's
            // ToString output must be a bare query string without a leading "?".
            string AppMarket = Singleton<ClassFactory>.Instance.dataSetting.GetAppMarketServerUrl() +
                               "vr-appstore/appBaseInfo/batchSearch" + "?" + appStoreGetAppNewVersionInfoRequest.ToString();
            config = config == null ? RequestConfig.DefaultConfig() : config;
            var post = (CommonRequest<string, BaseResponseEntity<List<NewRecoderModel>>>)Singleton<ClassFactory>.Instance.restClient.BuildRequest<BaseResponseEntity<List<NewRecoderModel>>>(RestMethod.Get, AppMarket, config);
            post.Send((body) =>
            {
                success?.Invoke(body?.Body);
            }, (Error) =>
            {
                failed?.Invoke(Error);
            });
            return post?.coroutine;
        }

        /// <summary>
        /// 更新下载数
        /// </summary>
        /// <param name="appStoreUpdateDownLoadCountRequest">请求体</param>
        /// <param name="success">成功回调</param>
        /// <param name="failed">失败回调</param>
        /// <param name="config">请求配置</param>
        /// <returns></returns>
        public static Coroutine AppStoreUpdateDownloadCount(AppStoreUpdateDownLoadCountRequest appStoreUpdateDownLoadCountRequest,
            Action<string> success, Action<RestException> failed,
            RequestConfig config = null)
        {
            string AppMarket = Singleton<ClassFactory>.Instance.dataSetting.GetAppMarketServerUrl() +
                               "vr-appstore/appBaseInfo/downloadCount";
            config = config == null ? RequestConfig.DefaultConfig() : config;
            // Uses the two-type BuildRequest overload for a POST, which sends
            // appStoreUpdateDownLoadCountRequest as the body. No cast is needed, since the result
            // is used only for Send and coroutine.
            var post =
                Singleton<ClassFactory>.Instance.restClient
                    .BuildRequest<AppStoreUpdateDownLoadCountRequest, BaseResponseEntity<string>>(RestMethod.Post, AppMarket,
                        appStoreUpdateDownLoadCountRequest, config);
            post.Send((body) =>
            {
                success?.Invoke(body?.Body);
            }, (Error) =>
            {
                failed?.Invoke(Error);
            });
            return post?.coroutine;
        }

        /// <summary>
        /// 请求应用市场顶部背景图
        /// </summary>
        public static Coroutine GetAppStoreSelectPageStatic()
        {
            return null;
        }

        #endregion

        #region TV台（直播）请求

        public static Coroutine GetLivingPageData(string pageId, Action<PageModel> success, Action<RestException> failed,
            RequestConfig config = null, bool isDynamic = false)
        {
            // Delegated to MobileRequest's page request. isDynamic is forwarded along with the
            // other arguments.
            return VRRequest.GetPageData(pageId, success, failed, config, isDynamic);
        }

        public static Coroutine GetLivingShowData(ComponentModel comp, Action<List<LivingShowPostDataModel>> success,
            Action<RestException> failed,
            RequestConfig config = null, bool isDynamic = false)
        {
            // Validation throws ArgumentException synchronously, before any request starts, so
            // callers see it as an exception, not through failed.
            if (string.IsNullOrEmpty(comp.location)) throw new ArgumentException("location must be not empty");
            var locations = comp.location.Split('#');
            // location must have at least three '#'-separated parts. For example "p1#g1#c1" gives
            // pageId "p1", groupId "g1" and compId "c1". Parts after the third are ignored, and
            // "p1#g1" throws.
            if (locations.Length < 3) throw new ArgumentException($"Error format of location {comp}, the format must be like \"{{pageId}}#{{groupId}}#{{compId}}\"");
            var pageId = locations[0];
            var groupId = locations[1];
            var compId = locations[2];
            // Only the three ids and the two callbacks go to GetCompData. failed is passed
            // straight through, so transport errors arrive exactly as MobileRequest reports them.
            return VRRequest.GetCompData(pageId, groupId, compId,
                compData =>
                {
                    // When compData or its data list is null, this lambda invokes neither success
                    // nor failed.
                    if (compData != null && compData.data != null)
                    {
                        List<LivingShowPostDataModel> list = new List<LivingShowPostDataModel>();
                        foreach (var data in compData.data)
                        {
                            // Copies name and title directly, uses pics.lowResolutionH as the
                            // image, and takes tip code and message through ?. so a missing tip
                            // gives nulls. mgdbId is the string under key "mgdbID" in
                            // action.params.extra; it is "" when action or extra is null or the
                            // key is absent, and null when the stored value is not a string.
                            list.Add(new LivingShowPostDataModel
                            {
                                name = data.name,
                                title = data.title,
                                img = data.pics.lowResolutionH,
                                mgdbId = data.action?.@params.extra?.ContainsKey("mgdbID") == true
                                    ? data.action.@params.extra["mgdbID"] as string
                                    : "",
                                tip_code = data.tip?.code,
                                tip_msg = data.tip?.msg
                            });
                        }

                        // Called once with the whole converted list. An empty data list gives
                        // success an empty list.
                        success?.Invoke(list);
                    }
                }
                , failed);
                
        }

        public static Coroutine GetLivingRecommendData(LivingRecommendRequest req,
            Action<LivingRecommendModel> success, Action<RestException> failed, RequestConfig config = null)
        {
            // Recommendation, match list, match detail and TV channel data are all delegated to
            // MobileRequest with their arguments unchanged.
            return VRRequest.GetLivingRecommendData(req, success, failed, config);
        }

        public static Coroutine GetMatchListData(LivingMatchRequest livingMatchRequest, Action<LivingMatchModel> success, Action<RestException> failed,
            RequestConfig config = null)
        {
            return VRRequest.GetMatchListData(livingMatchRequest, success, failed, config);
        }

        public static Coroutine GetMatchDetailData(string mgdbid, Action<string> success, Action<RestException> failed,
            RequestConfig config = null)
        {
            return VRRequest.GetMatchDetailData(mgdbid, success, failed, config);
        }

        public static Coroutine GetTVChannelData(TVStationChannelRequest tvStationChannelRequest, Action<TVStationChannelModel> success,
            Action<RestException> failed,
            RequestConfig config = null)
        {
            return VRRequest.GetTVChannelData(tvStationChannelRequest, success, failed, config);
        }

        public static Coroutine GetProgramListData(TVStationProgramListRequest tvStationProgramListRequest,
            Action<List<TVStationProgramData>> success, Action<RestException> failed,
            RequestConfig config = null)
        {
            // Builds the URL for the TV programme data endpoint on the main server.
            string uri = Singleton<ClassFactory>.Instance.dataSetting.GetServerUrl() +
                         "live/v2/tv-programs-data";
            // The query comes from the request's ToString and is only added when the request is
            // non-null. With a null request the bare path is sent.
            if (tvStationProgramListRequest != null)
            {
                uri += tvStationProgramListRequest.ToString();
            }

            config = config == null ? RequestConfig.DefaultConfig() : config;
            var post = (CommonRequest<string, BaseResponseEntity<TvProgrammeListBody>>)Singleton<ClassFactory>.Instance.restClient.BuildRequest<BaseResponseEntity<TvProgrammeListBody>>(RestMethod.Get, uri, config);
            post.Send((body) =>
            {
                // Only the content list of the first entry in program reaches success. Any further
                // programme entries in the body are not passed on.
                success?.Invoke(body?.Body.program[0].content);
            }, (error) =>
            {
                failed?.Invoke(error);
            });
            return post?.coroutine;
        }

        /// <summary>
        /// 请求预约次数
        /// </summary>
        /// <param name="sourceId">
        /// <param name="success"></param>
        /// <param name="failed"></param>
        /// <param name="config"></param>
        /// <returns></returns>
        public static Coroutine GetAppointmentCountInfoData(string sourceId, Action<SubscribeModel> success, Action<RestException> failed,
            RequestConfig config = null)
        {
            // Appointment count lookup is delegated to MobileRequest, keyed by sourceId.
            return VRRequest.GetAppointmentCountInfoData(sourceId, success, failed, config);
        }

        /// <summary>
        /// 根据挂件获取mgdbID
        /// </summary>
        /// <param name="pendantId"></param>
        /// <param name="success"></param>
        /// <param name="failed"></param>
        /// <param name="config"></param>
        /// <returns></returns>
        public static Coroutine GetMgdbIdInfoData(string pendantId, Action<PendantProgramModel> success,
            Action<RestException> failed, RequestConfig config = null)
        {
            // Looks up the programme for a pendant through MobileRequest. The result type is
            // PendantProgramModel.
            return VRRequest.GetProgramByPendantId(pendantId, success, failed, config);
        }

        /// <summary>
        /// 批量获取节目当前播放节目单与下个节目单
        /// </summary>
        /// <param name="pids">资源ID列表,多个用英文都好【,】分割</param>
        /// <param name="success"></param>
        /// <param name="failed"></param>
        /// <param name="config"></param>
        /// <returns></returns>
        public static Coroutine GetNowNextPlayingBills(string pids, Action<List<NowNextPlayingBillModel>> success,
            Action<RestException> failed, RequestConfig config = null)
        {
            // pids is passed on as one comma-separated string. Splitting into ids is left to the
            // callee.
            return VRRequest.GetNowNextPlayingBills(pids, success, failed, config);
        }

        /// <summary>
        /// 获取销售价格
        /// </summary>
        /// <param name="salePriceRequest"></param>
        /// <param name="success"></param>
        /// <param name="failed"></param>
        /// <param name="config"></param>
        /// <returns></returns>
        public static Coroutine GetSalePrice(SalePriceRequest salePriceRequest, Action<SalePriceModel> success, Action<RestException> failed,
            RequestConfig config = null)
        {
            // The whole request object is serialized to JSON and sent as a single query value
            // instead of separate parameters.
            string json = Singleton<JsonObjectSerializer>.Instance.Serialize(salePriceRequest);
            // The JSON is URL-escaped as UTF-8, so quotes, braces and non-ASCII characters survive
            // inside the query string.
            string a = UnityWebRequest.EscapeURL(json, System.Text.Encoding.UTF8);

            // Yields server URL + "order/v1/sales-pricing?request=" + escaped JSON.
            string uri = Singleton<ClassFactory>.Instance.dataSetting.GetServerUrl() + "order/v1/sales-pricing" + "?request=" + a;
            config = config == null ? RequestConfig.DefaultConfig() : config;
            // The result is not cast to CommonRequest here, because the error path below reads
            // ResponseJson from it.
            var request = Singleton<ClassFactory>.Instance.restClient
                .BuildRequest<BaseResponseEntity<SalePriceModel>>(RestMethod.Get, uri, config);
            request.Send((body) =>
                {
                    // Only a business code of 200 counts as success; any other code, or a null
                    // body, is turned into a ServerError RestException carrying the raw response
                    // JSON so the caller can still inspect what the server returned.
                    if (body != null && body != null && body.Code == 200)
                    {
                        success?.Invoke(body?.Body);
                    }
                    else
                    {
                        var sale_restException = new RestException("error", null)
                            {ErrorType = RestErrorType.ServerError, Body = request.ResponseJson};
                        failed?.Invoke(sale_restException);
                    }
                },
                (Error) =>
                {
                    failed?.Invoke(Error);
                });
            return request?.coroutine;
        }

        /// <summary>
        /// 申请订单
        /// </summary>
        /// <param name="req"></param>
        /// <param name="sendmsg">用户自定义参数，URL转义文本</param>
        /// <param name="msgtype">消息类型，IMQ专用，HTTP设置为空，URL转义文本</param>
        /// <param name="success">成功回调</param>
        /// <param name="failed">失败回调</param>
        /// <param name="config">请求配置</param>
        /// <returns></returns>
        public static Coroutine CreateOrder(CreateOrderRequest req, string sendmsg, string msgtype,
            Action<CreateOrderModel> success, Action<RestException> failed, RequestConfig config = null)
        {
            // sendmsg and msgtype are interpolated directly into the query, so callers must pass
            // them already URL-escaped, as the parameter docs require.
            var uri = Singleton<ClassFactory>.Instance.dataSetting.GetServerUrl() + "morder/v2/order-info" +
                      $"?sendmsg={sendmsg}&msgtype={msgtype}";
            config = config == null ? RequestConfig.DefaultConfig(true) : config;
            // POST overload: req is sent as the request body, and the two strings ride in the
            // query.
            var post = Singleton<ClassFactory>.Instance.restClient.BuildRequest<CreateOrderRequest, BaseResponseEntity<CreateOrderModel>>(RestMethod.Post, uri, req, config);
            post.Send((body) =>
            {
                success?.Invoke(body?.Body);
            }, (Error) =>
            {
                failed?.Invoke(Error);
            });
            return post?.coroutine;
        }

        /// <summary>
        /// 查询订单
        /// </summary>
        /// <param name="req"></param>
        /// <param name="success"></param>
        /// <param name="failed"></param>
        /// <param name="config"></param>
        /// <returns></returns>
        public static Coroutine CheckOrder(CheckOrderRequest req, Action<OrderModel> success, Action<RestException> failed,
            RequestConfig config = null)
        {
            // Same scheme as GetSalePrice: the request becomes JSON and is sent as a single
            // "request" query value.
            string json = Singleton<JsonObjectSerializer>.Instance.Serialize(req);
            // Escaped with the single-argument EscapeURL, without an explicit encoding argument.
            string a = UnityWebRequest.EscapeURL(json);

            // Note the trailing "/" on "order-info/" before "?request=", which GetSalePrice's path
            // does not have.
            string uri = Singleton<ClassFactory>.Instance.dataSetting.GetServerUrl() + "order/v1/order-info/" + "?request=" + a;

            // Order queries use DefaultConfig(true) when no config is given, like CreateOrder and
            // the history calls.
            config = config == null ? RequestConfig.DefaultConfig(true) : config;
            var post = (CommonRequest<string, BaseResponseEntity<OrderModel>>)Singleton<ClassFactory>.Instance.restClient.BuildRequest<BaseResponseEntity<OrderModel>>(RestMethod.Get, uri, config);
            post.Send((body) =>
            {
                success?.Invoke(body?.Body);
            }, (Error) =>
            {
                failed?.Invoke(Error);
            });
            return post?.coroutine;
        }


        public static void GetHuaWeiUser(Action<JsonData> successCallback, Action<string> failAction)
        {
        }

#endregion

        public static Coroutine GetVideoDetailData(Action<PlayerTypeDataModel> success, Action<RestException> failed,
            RequestConfig config = null)
        {
            // Same URL as GetPlayerCfg, built from ConfigUri plus "/Dev_Player".
            string url = (Domain + Singleton<ClassFactory>.Instance.dataSetting.GetServerUrl() + ConfigUri) + "/Dev_Player";
            config = config == null ? RequestConfig.DefaultConfig() : config;
            var post = (CommonRequest<string, BaseResponseEntity<PlayerTypeDataModel>>)Singleton<ClassFactory>.Instance.restClient.BuildRequest<BaseResponseEntity<PlayerTypeDataModel>>(RestMethod.Get, url, config);
            post.Send((body) =>
            {
                // Unlike GetPlayerCfg, the whole PlayerCfgModel body is passed on instead of only
                // its playerCfg field.
                success?.Invoke(body?.Body);
            }, (Error) =>
            {
                failed?.Invoke(Error);
            });
            return post?.coroutine;
        }
    }
}
