/*
 * Wraps backend endpoints of the VR client in static methods. Each one builds a URL from the
 * server base address in ClassFactory's data setting, settles a RequestConfig, asks the shared
 * rest client for a typed request, and sends it. The senders unwrap the BaseResponseEntity
 * envelope and pass its Body, or one member of it, to the success callback, forward RestException
 * to the failure callback, and return the request's Unity coroutine. The page, group and component
 * fetchers share one province-header rule driven by the current login state. GetFreeVipPageData
 * reuses GetPageData after replacing the header set, search calls use a separate search server
 * address, and the free-VIP message call signs its JSON body with an MD5 helper.
 */
using System;
using System.Collections.Generic;
using WelvoZa;
using ZalteRia;
using IxvoRa.Class;
using IxvoRa.Method;
using LorroLin;
using Newtonsoft.Json;
using UnityEngine;

namespace WelvoZa
{
    internal static partial class MobileRequest
    {
        /// <summary>
        /// Fetches a page model from display/v3, choosing the dynamic or static path. A supplied
        /// config is used and changed in place, so the province header added below stays on the
        /// caller's object afterwards.
        /// </summary>
        public static Coroutine GetPageData(string pageId, Action<PageModel> success, Action<RestException> failed,
            RequestConfig config = null, bool isDynamic = false)
        {
            var path = isDynamic ? "display/v3/dynamic/" : "display/v3/static/";
            // Base URL, path prefix and pageId are joined with no separator; e.g. isDynamic false
            // and pageId "p1" gives serverUrl + "display/v3/static/p1".
            var Url = ClassFactory.Instance.dataSetting.GetServerUrl() + path + pageId;
            config = config == null ? RequestConfig.DefaultConfig() : config;

            LoginInfo loginInfo = ClassFactory.Instance.httpHeader.loginInfo;
            // The real province code is sent only for a logged-in user whose carrierCode is
            // exactly "CM" (case-sensitive) and whose province setting is non-empty. Any other
            // case, such as a logged-out user, carrier "CT" or an empty province, falls to the
            // else branch.
            string provinceCode = ClassFactory.Instance.dataSetting.CurrentDataSetting().PROVINCECODE;

            // 并且添加省份信息供后端灌包
            if (loginInfo != null
                && loginInfo.isLogin
                && !string.IsNullOrEmpty(provinceCode)
                && loginInfo.carrierCode != null
                && loginInfo.carrierCode.Equals("CM"))
            {
                // A provinceCode the caller already placed in the header, e.g. one set by
                // GetFreeVipPageData, is kept, and the key is never added twice.
                if (!config.header.ContainsKey("provinceCode"))
                {
                    config.header.Add("provinceCode", provinceCode);
                }
            }
            else
            {
                if (!config.header.ContainsKey("provinceCode"))
                {
                    // Fallback for every case that fails the check above: the fixed code "9999" is
                    // sent, again only if no provinceCode is present yet.
                    config.header.Add("provinceCode", "9999");
                }
            }

            // The reply is parsed as a BaseResponseEntity envelope. Only its Body reaches success,
            // which is still invoked with null when the envelope itself is null.
            var requester =
                ClassFactory.Instance.restClient.BuildRequest<BaseResponseEntity<PageModel>>(RestMethod.Get, Url,
                    config);
            requester.Send(
                body => { success?.Invoke(body?.Body); },
                Error => { failed?.Invoke(Error); }
            );
            // Callers get the coroutine that drives the request.
            return requester?.coroutine;
        }

        /// <summary>
        /// Same flow as GetPageData, one level deeper: the group id is appended as its own path
        /// segment, e.g. ".../display/v3/dynamic/p1/g7" when isDynamic is true. The province-header
        /// rule is applied before sending.
        /// </summary>
        public static Coroutine GetGroupData(string pageId, string groupId, Action<GroupModel> success,
            Action<RestException> failed,
            RequestConfig config = null, bool isDynamic = false)
        {
            var path = isDynamic ? "display/v3/dynamic/" : "display/v3/static/";
            var Url = string.Format("{0}{1}{2}/{3}", ClassFactory.Instance.dataSetting.GetServerUrl(), path, pageId,
                groupId);
            config = config == null ? RequestConfig.DefaultConfig() : config;

            LoginInfo loginInfo = ClassFactory.Instance.httpHeader.loginInfo;
            string provinceCode = ClassFactory.Instance.dataSetting.CurrentDataSetting().PROVINCECODE;

            // 并且添加省份信息供后端灌包
            if (loginInfo != null
                && loginInfo.isLogin
                && !string.IsNullOrEmpty(provinceCode)
                && loginInfo.carrierCode != null
                && loginInfo.carrierCode.Equals("CM"))
            {
                // VR请求省份，进行灌包
                if (!config.header.ContainsKey("provinceCode"))
                {
                    config.header.Add("provinceCode", provinceCode);
                }
            }
            else
            {
                if (!config.header.ContainsKey("provinceCode"))
                {
                    config.header.Add("provinceCode", "9999");
                }
            }

            var requester =
                ClassFactory.Instance.restClient.BuildRequest<BaseResponseEntity<GroupModel>>(RestMethod.Get, Url,
                    config);
            requester.Send(
                body => { success?.Invoke(body?.Body); },
                Error => { failed?.Invoke(Error); }
            );
            return requester?.coroutine;
        }

        /// <summary>
        /// Component-level variant of the same request. Page, group and component ids form three
        /// path segments, e.g. "p1/g7/c3". It uses the same province-header rule and the same
        /// null-tolerant unwrapping of Body.
        /// </summary>
        public static Coroutine GetCompData(string pageId, string groupId, string compId,
            Action<ComponentModel> success, Action<RestException> failed,
            RequestConfig config = null, bool isDynamic = false)
        {
            var path = isDynamic ? "display/v3/dynamic/" : "display/v3/static/";
            var Url = string.Format("{0}{1}{2}/{3}/{4}", ClassFactory.Instance.dataSetting.GetServerUrl(), path, pageId,
                groupId, compId);
            config = config == null ? RequestConfig.DefaultConfig() : config;

            LoginInfo loginInfo = ClassFactory.Instance.httpHeader.loginInfo;
            string provinceCode = ClassFactory.Instance.dataSetting.CurrentDataSetting().PROVINCECODE;

            // 并且添加省份信息供后端灌包
            if (loginInfo != null
                && loginInfo.isLogin
                && !string.IsNullOrEmpty(provinceCode)
                && loginInfo.carrierCode != null
                && loginInfo.carrierCode.Equals("CM"))
            {
                // VR请求省份，进行灌包
                if (!config.header.ContainsKey("provinceCode"))
                {
                    config.header.Add("provinceCode", provinceCode);
                }
            }
            else
            {
                if (!config.header.ContainsKey("provinceCode"))
                {
                    config.header.Add("provinceCode", "9999");
                }
            }

            var requester =
                ClassFactory.Instance.restClient.BuildRequest<BaseResponseEntity<ComponentModel>>(RestMethod.Get, Url,
                    config);
            requester.Send(
                body => { success?.Invoke(body?.Body); },
                Error => { failed?.Invoke(Error); }
            );
            return requester?.coroutine;
        }

        /// <summary>
        /// Fetches payment-type settings from a fixed settings-batch path with a fresh default
        /// config, since no config parameter is accepted. Success receives only the Pay member of
        /// the envelope body, or null when the envelope or body is missing.
        /// </summary>
        public static Coroutine GetPayTypeCfgData(Action<PayInfo> success, Action<RestException> failed)
        {
            string Url = string.Format("{0}{1}", ClassFactory.Instance.dataSetting.GetServerUrl(),
                "/app-management/v1/staticcache/settings-batch/203023/Pay");
            var config = RequestConfig.DefaultConfig();
            var requester =
                ClassFactory.Instance.restClient.BuildRequest<BaseResponseEntity<PayInfoModel>>(RestMethod.Get, Url,
                    config);
            requester.Send(
                body => { success?.Invoke(body?.Body?.Pay); },
                error => { failed?.Invoke(error); }
            );

            return requester?.coroutine;
        }

        /// <summary>
        /// Requests a VR play URL by packing the fields of videoPlayUrlRequest into the query
        /// string. It then classifies the reply by the envelope Code and passes model, type,
        /// message and code to success.
        /// </summary>
        public static Coroutine GetPlayUrlData(VideoPlayUrlRequest videoPlayUrlRequest,
            Action<VideoPlayUrlModel, VideoPlayUrlResponseType, string, int> success, Action<RestException> failed,
            RequestConfig config = null)
        {
            string method = "playurl-vr/v1/play/playurl";
            string Url = null;
            // Unlike the page fetchers, the fallback config here is DefaultConfig(true).
            config = config == null ? RequestConfig.DefaultConfig(true) : config;
            // Editor and device builds format the same query template. Its fourteen placeholders
            // map in order to server URL, method path, ContId, Timestamp, Salt, Sign, Vr, Xh265,
            // networkType, Ua, systemVersion, RateType, h265 and deviceChip, each inserted as
            // string.Format renders it.
            if (Application.platform == RuntimePlatform.WindowsEditor ||
                Application.platform == RuntimePlatform.OSXEditor)
            {
                Url = string.Format("{0}{1}?contId={2}&timestamp={3}&salt={4}&sign={5}&vr={6}&xh265={7}&nt={8}&ua={9}&os={10}&rateType={11}&h265={12}&chip={13}", ClassFactory.Instance.dataSetting.GetServerUrl(), method, videoPlayUrlRequest.ContId,
                    videoPlayUrlRequest.Timestamp, videoPlayUrlRequest.Salt, videoPlayUrlRequest.Sign,
                    videoPlayUrlRequest.Vr, videoPlayUrlRequest.Xh265, videoPlayUrlRequest.networkType,
                    videoPlayUrlRequest.Ua, videoPlayUrlRequest.systemVersion, videoPlayUrlRequest.RateType,
                    videoPlayUrlRequest.h265, videoPlayUrlRequest.deviceChip);
            }
            else
            {
                Url = string.Format("{0}{1}?contId={2}&timestamp={3}&salt={4}&sign={5}&vr={6}&xh265={7}&nt={8}&ua={9}&os={10}&rateType={11}&h265={12}&chip={13}", ClassFactory.Instance.dataSetting.GetServerUrl(), method, videoPlayUrlRequest.ContId,
                    videoPlayUrlRequest.Timestamp, videoPlayUrlRequest.Salt, videoPlayUrlRequest.Sign,
                    videoPlayUrlRequest.Vr, videoPlayUrlRequest.Xh265, videoPlayUrlRequest.networkType,
                    videoPlayUrlRequest.Ua, videoPlayUrlRequest.systemVersion, videoPlayUrlRequest.RateType,
                    videoPlayUrlRequest.h265, videoPlayUrlRequest.deviceChip);
            }

            // The request data travels in the query string, so null is passed as the body of this
            // GET.
            var request =
                ClassFactory.Instance.restClient
                    .BuildRequest<VideoPlayUrlRequest, BaseResponseEntity<VideoPlayUrlModel>>(RestMethod.Get, Url,
                        null, config);
            request.Send(
                body =>
                {
                    // These defaults cover a null envelope: success then gets a null model, type
                    // None and code -1.
                    VideoPlayUrlResponseType playUrlResponseType = VideoPlayUrlResponseType.None;
                    int code = -1;
                    if (body != null)
                    {
                        // Code 200 maps to onDemand and 409 or 412 map to Living. Any other code
                        // leaves None but is still reported, e.g. Code 409 yields (Body, Living,
                        // message, 409).
                        if (body.Code == 200)
                        {
                            playUrlResponseType = VideoPlayUrlResponseType.onDemand;
                        }
                        else if (body.Code == 412 || body.Code == 409)
                        {
                            playUrlResponseType = VideoPlayUrlResponseType.Living;
                        }

                        code = body.Code;
                    }

                    // The message is read from the request's Response rather than from the parsed
                    // envelope. Success runs for every envelope code, so callers must inspect the
                    // type and code themselves.
                    success?.Invoke(body?.Body, playUrlResponseType, request.Response?.Message, code);
                },
                Error => { failed?.Invoke(Error); }
            );

            return request?.coroutine;
        }

        /// <summary>
        /// Fetches content details by id. Success receives the body's VideoContontData member, or
        /// null when the envelope or its body is missing.
        /// </summary>
        public static Coroutine GetVideoDetailData(string contentId, Action<VideoDetailModel> success,
            Action<RestException> failed = null, RequestConfig config = null)
        {
            string Url = string.Format("{0}{1}{2}", ClassFactory.Instance.dataSetting.GetServerUrl(),
                "program/v2/cont/content-info/",
                contentId);
            config = config == null ? RequestConfig.DefaultConfig() : config;
            var requester =
                ClassFactory.Instance.restClient
                    .BuildRequest<BaseResponseEntity<VideoContentReponse>>(RestMethod.Get, Url, config);
            requester.Send(
                body => { success?.Invoke(body?.Body?.VideoContontData); },
                Error => { failed?.Invoke(Error); }
            );

            return requester?.coroutine;
        }
        
        /// <summary>
        /// Reads the TIP_STYLE common setting, with DefaultConfig(true) as the fallback config, and
        /// forwards the body unchanged.
        /// </summary>
        public static Coroutine GetSubscriptsData(Action<GetSubscriptsDataModel> success, Action<RestException> failed, RequestConfig config = null)
        {
            string Url = string.Format("{0}{1}", ClassFactory.Instance.dataSetting.GetServerUrl(), "/common/v1/settings/TIP_STYLE");
            config = config == null ? RequestConfig.DefaultConfig(true) : config;
            var requester =
                ClassFactory.Instance.restClient
                    .BuildRequest<BaseResponseEntity<GetSubscriptsDataModel>>(RestMethod.Get, Url, config);
            requester.Send(
                body => {
                    success?.Invoke(body?.Body);
                },
                error => {
                    failed?.Invoke(error);
                });

            return requester?.coroutine;
        }

        /// <summary>
        /// Loads the free-VIP page through GetPageData, using a header set built here from scratch.
        /// The static path is used because isDynamic is not passed.
        /// </summary>
        public static Coroutine GetFreeVipPageData(string freeVipPageId, Action<PageModel> success, Action<RestException> failed, RequestConfig config = null)
        {
            Dictionary<string, string> header = new Dictionary<string, string>();
            LoginInfo loginInfo = ClassFactory.Instance.httpHeader.loginInfo;
            string province = ClassFactory.Instance.dataSetting.CurrentDataSetting().PROVINCECODE;
           
            if (loginInfo != null
                && loginInfo.isLogin
                && !string.IsNullOrEmpty(province)
                && loginInfo.carrierCode != null
                && loginInfo.carrierCode.Equals("CM"))
            {
                // 中国移动网络，请求正常省份信息
                header.Add("provinceCode", province);
                // carrierCode is sent only on this path. When it is set, GetPageData finds
                // provinceCode already present and leaves it. Otherwise the dictionary stays empty
                // and GetPageData adds provinceCode "9999".
                header.Add("carrierCode", "CM");
            }
            config = config == null ? RequestConfig.DefaultConfig() : config;
            // Assigning a new dictionary discards every header the supplied or default config
            // carried. A caller's config object keeps this replacement afterwards.
            config.header = header;

            // The lambda only forwards the model, so success and failure behave as in GetPageData.
            return GetPageData(freeVipPageId, model =>
            {
                success?.Invoke(model);
            }, failed, config);
        }

        /// <summary>
        /// Posts a signed free-VIP message. A JSON body holding the current millisecond timestamp
        /// is hashed with the user's id and token, and the hex signature plus tempKey form the last
        /// two path segments of the URL.
        /// </summary>
        public static Coroutine SendFreeVipMessage(string tempKey, Action<MessageDataModel> success, Action<RestException> failed, RequestConfig config = null)
        {
            MessageDataRequest freeVipObject = new MessageDataRequest
            {
                timestamp = $"{MethodUtils.GetTimeStampMiliseconds()}"
            };

            // This one jsonResult string is both hashed and sent as the POST body, so the
            // signature matches the exact bytes posted.
            string jsonResult = UnityEngine.JsonUtility.ToJson(freeVipObject);
            string userId = ClassFactory.Instance.httpHeader.loginInfo?.userId;
            string userToken = ClassFactory.Instance.httpHeader.loginInfo?.userToken;
            // A missing user id, token or tempKey stops the call before any network request.
            // failed is invoked synchronously with an Other-type RestException whose Body says the
            // input parameters are wrong, and null is returned instead of a coroutine.
            if (string.IsNullOrEmpty(userId) || string.IsNullOrEmpty(userToken) || string.IsNullOrEmpty(tempKey))
            {
                RestException restException = new RestException("error")
                {
                    ErrorType = RestErrorType.Other,
                    Body = "输入参数有误",
                };
                failed?.Invoke(restException);
                return null;
            }

            // The signature input is a plain concatenation with no separators; e.g. id "u1", token
            // "t2" and JSON text J are hashed as "u1t2" followed by J.
            string signStr = GenerateMD5(userId + userToken + jsonResult);
            string Url = ClassFactory.Instance.dataSetting.GetServerUrl() + "/ability/v1/cost/payment/" + signStr + "/" + tempKey;

            config = config == null ? RequestConfig.DefaultConfig(true) : config;

            var requester = ClassFactory.Instance.restClient
                .BuildRequest<string, BaseResponseEntity<MessageDataModel>>(RestMethod.Post, Url, jsonResult, config);
            requester.Send(body =>
                {
                    success?.Invoke(body?.Body);
                }
                , error =>
                {
                    failed?.Invoke(error);
                });

            return requester?.coroutine;
        }

        /// <summary>
        /// Returns the MD5 digest of txt as lowercase hex. The text becomes bytes through
        /// Encoding.Default and is hashed to 16 bytes. Each byte is written with "x2", e.g. 0x0A as
        /// "0a", so the result has 32 characters.
        /// </summary>
        private static string GenerateMD5(string txt)
        {
            // The using block disposes the hash object once the string is built.
            using (System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create())
            {
                byte[] dataBuffer = System.Text.Encoding.Default.GetBytes(txt);
                byte[] inArray = md5.ComputeHash(dataBuffer);     //computing hash
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                for (int i = 0; i < inArray.Length; i++)
                {
                    sb.Append(inArray[i].ToString("x2")); //converting inArray to hex format as string
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// Posts a play-history record and reduces the reply to a bool. Success gets true only when
        /// the envelope body exists and its isSuccess() returns true. A null envelope, a null body
        /// or an unsuccessful result all give false.
        /// </summary>
        public static Coroutine AddPlayHistory(AddPlayHistoryRequest addPlayHistoryRequest, Action<bool> success,
            Action<RestException> failed, RequestConfig config = null)
        {
            var Url = ClassFactory.Instance.dataSetting.GetServerUrl() + "private/uic_new/add-user-play-history/";
            config = config == null ? RequestConfig.DefaultConfig(true) : config;
            var requester =
                ClassFactory.Instance.restClient
                    .BuildRequest<AddPlayHistoryRequest, BaseResponseEntity<StandardResponse>>(RestMethod.Post, Url,
                        addPlayHistoryRequest, config);
            requester.Send(
                body => { success?.Invoke(body?.Body?.isSuccess() == true); },
                Error => { failed?.Invoke(Error); }
            );
            return requester?.coroutine;
        }

        /// <summary>
        /// Posts the suggest request to the search server address rather than the main server and
        /// forwards the suggestion body.
        /// </summary>
        public static Coroutine AssociateSearch(SuggestRequest suggestRequest, Action<SuggestModel> success,
            Action<RestException> failed,
            RequestConfig config = null)
        {
            var method = "search/vr/suggest";
            var Url = ClassFactory.Instance.dataSetting.GetSearchServerUrl() + method;
            config = config == null ? RequestConfig.DefaultConfig() : config;
            var requester =
                ClassFactory.Instance.restClient
                    .BuildRequest<SuggestRequest, BaseResponseEntity<SuggestModel>>(RestMethod.Post, Url,
                        suggestRequest, config);
            requester.Send(
                body => { success?.Invoke(body?.Body); },
                Error => { failed?.Invoke(Error); }
            );
            return requester?.coroutine;
        }

        /// <summary>
        /// Full search uses the same search server address and POST flow as AssociateSearch,
        /// differing only in path and model types.
        /// </summary>
        public static Coroutine GetSearchInfo(SearchRequest searchRequest, Action<SearchModel> success,
            Action<RestException> failed,
            RequestConfig config = null)
        {
            var method = "search/vr/search";
            var Url = ClassFactory.Instance.dataSetting.GetSearchServerUrl() + method;
            config = config == null ? RequestConfig.DefaultConfig() : config;
            var requester =
                ClassFactory.Instance.restClient
                    .BuildRequest<SearchRequest, BaseResponseEntity<SearchModel>>(RestMethod.Post, Url,
                        searchRequest, config);
            requester.Send(
                body => { success?.Invoke(body?.Body); },
                Error => { failed?.Invoke(Error); }
            );
            return requester?.coroutine;
        }

        /// <summary>
        /// Builds the hot-word query from a HotwordRequest left in its default state. Its
        /// ToStringUri output is appended directly after "search/hotword".
        /// </summary>
        public static Coroutine GetSearchHotWord(Action<HotwordModel> success, Action<RestException> failed = null,
            RequestConfig config = null)
        {
            var searchRequest = new HotwordRequest();
            string Url = ClassFactory.Instance.dataSetting.GetSearchServerUrl() + "search/hotword" +
                         searchRequest.ToStringUri(searchRequest);
            config = config == null ? RequestConfig.DefaultConfig() : config;
            var requester =
                ClassFactory.Instance.restClient
                    .BuildRequest<BaseResponseEntity<HotwordModel>>(RestMethod.Get, Url, config);
            requester.Send(
                body => { success?.Invoke(body?.Body); },
                Error => { failed?.Invoke(Error); }
            );
            return requester?.coroutine;
        }

        /// <summary>
        /// The request's ToString() text is appended directly after the all-view-list path, so it
        /// forms everything that follows that path.
        /// </summary>
        public static Coroutine GetLivingRecommendData(LivingRecommendRequest req, Action<LivingRecommendModel> success,
            Action<RestException> failed, RequestConfig config = null)
        {
            string Url = string.Format("{0}{1}{2}", ClassFactory.Instance.dataSetting.GetServerUrl(),
                "vms-worldcup/v3/basic-data/all-view-list", req.ToString());
            config = config == null ? RequestConfig.DefaultConfig() : config;
            var requester =
                ClassFactory.Instance.restClient
                    .BuildRequest<BaseResponseEntity<LivingRecommendModel>>(RestMethod.Get, Url, config);
            requester.Send(
                body => { success?.Invoke(body?.Body); },
                error => { failed?.Invoke(error); }
            );

            return requester?.coroutine;
        }

        /// <summary>
        /// Same pattern as GetLivingRecommendData, against the match-list endpoint, with the
        /// request's ToString() text appended to the path.
        /// </summary>
        public static Coroutine GetMatchListData(LivingMatchRequest livingMatchRequest,
            Action<LivingMatchModel> success, Action<RestException> failed, RequestConfig config = null)
        {
            string Url = string.Format("{0}{1}{2}", ClassFactory.Instance.dataSetting.GetServerUrl(),
                "vms-worldcup/v2/program/match-list", livingMatchRequest.ToString());
            config = config == null ? RequestConfig.DefaultConfig() : config;
            var requester =
                ClassFactory.Instance.restClient
                    .BuildRequest<BaseResponseEntity<LivingMatchModel>>(RestMethod.Get, Url, config);
            requester.Send(
                body => { success?.Invoke(body?.Body); },
                Error => { failed?.Invoke(Error); }
            );

            return requester?.coroutine;
        }

        /// <summary>
        /// A null or empty mgdbid is logged and null is returned without calling failed, so the
        /// caller receives neither callback. Otherwise success receives only the description string
        /// of the match-detail body.
        /// </summary>
        public static Coroutine GetMatchDetailData(string mgdbid, Action<string> success, Action<RestException> failed,
            RequestConfig config = null)
        {
            if (string.IsNullOrEmpty(mgdbid))
            {
                LorroLin.MGPLogger.LogError("MgdbId is NULL");
                return null;
            }

            string Url = string.Format("{0}{1}{2}", ClassFactory.Instance.dataSetting.GetServerUrl(),
                "vms-worldcup-userdata/v3/match-details/", mgdbid);
            config = config == null ? RequestConfig.DefaultConfig() : config;
            var requester =
                ClassFactory.Instance.restClient
                    .BuildRequest<BaseResponseEntity<LivingMatchDetailModel>>(RestMethod.Get, Url, config);
            requester.Send(
                body => { success?.Invoke(body?.Body?.description); },
                error => { failed?.Invoke(error); }
            );

            return requester?.coroutine;
        }

        /// <summary>
        /// A null request sends the bare tv-data path; otherwise its ToString() text is appended to
        /// the path.
        /// </summary>
        public static Coroutine GetTVChannelData(TVStationChannelRequest tvStationChannelRequest,
            Action<TVStationChannelModel> success, Action<RestException> failed, RequestConfig config = null)
        {
            string Url = ClassFactory.Instance.dataSetting.GetServerUrl() + "/live/v2/tv-data";
            if (tvStationChannelRequest != null)
            {
                Url += tvStationChannelRequest.ToString();
            }

            config = config == null ? RequestConfig.DefaultConfig() : config;

            var requester =
                ClassFactory.Instance.restClient.BuildRequest<BaseResponseEntity<TVStationChannelModel>>(
                    RestMethod.Get, Url, config);
            requester.Send(
                body => { success?.Invoke(body?.Body); },
                error => { failed?.Invoke(error); }
            );

            return requester?.coroutine;
        }

        /// <summary>
        /// pids is appended unchanged as the final path segment. Success gets the list body, or
        /// null when the envelope is missing.
        /// </summary>
        public static Coroutine GetNowNextPlayingBills(string pids, Action<List<NowNextPlayingBillModel>> success,
            Action<RestException> failed, RequestConfig config = null)
        {
            string Url = ClassFactory.Instance.dataSetting.GetServerUrl() + "/live/v2/nowAndNextPlaybillList/" + pids;
            config = config == null ? RequestConfig.DefaultConfig() : config;

            var requester =
                ClassFactory.Instance.restClient
                    .BuildRequest<BaseResponseEntity<List<NowNextPlayingBillModel>>>(RestMethod.Get, Url, config);
            requester.Send(
                body => { success?.Invoke(body?.Body); },
                error => { failed?.Invoke(error); }
            );

            return requester?.coroutine;
        }


        /// <summary>
        /// The subscribe-num path gets a trailing "/sourceId" only when sourceId is non-empty; e.g.
        /// "abc" yields ".../subscribe-num/abc".
        /// </summary>
        public static Coroutine GetAppointmentCountInfoData(string sourceId, Action<SubscribeModel> success,
            Action<RestException> failed, RequestConfig config = null)
        {
            string Url = ClassFactory.Instance.dataSetting.GetServerUrl() + "/private/uic_new/subscribe-num";
            if (!string.IsNullOrEmpty(sourceId))
            {
                Url = $"{Url}/{sourceId}";
            }

            config = config == null ? RequestConfig.DefaultConfig() : config;
            var requester =
                ClassFactory.Instance.restClient
                    .BuildRequest<BaseResponseEntity<SubscribeModel>>(RestMethod.Get, Url, config);
            requester.Send(
                body => { success?.Invoke(body?.Body); },
                error => { failed?.Invoke(error); }
            );

            return requester?.coroutine;
        }

        /// <summary>
        /// pendantId follows the basic-data path directly. APP_ID, TerminalId and APP_VERSION_CODE
        /// from the current data setting then follow, each preceded by a slash.
        /// </summary>
        public static Coroutine GetProgramByPendantId(string pendantId, Action<PendantProgramModel> success,
            Action<RestException> failed = null, RequestConfig config = null)
        {
            string Url = string.Format("{0}{1}{2}/{3}/{4}/{5}",
                ClassFactory.Instance.dataSetting.GetServerUrl(),
                "vms-match/v3/staticcache/basic/basic-data/",
                pendantId,
                ClassFactory.Instance.dataSetting.CurrentDataSetting().APP_ID,
                ClassFactory.Instance.dataSetting.CurrentDataSetting().TerminalId,
                ClassFactory.Instance.dataSetting.CurrentDataSetting().APP_VERSION_CODE
            );
            config = config == null ? RequestConfig.DefaultConfig() : config;
            var requester =
                ClassFactory.Instance.restClient
                    .BuildRequest<BaseResponseEntity<PendantProgramModel>>(RestMethod.Get, Url, config);
            requester.Send(
                body => { success?.Invoke(body?.Body); },
                Error => { failed?.Invoke(Error); }
            );
            return requester?.coroutine;
        }
    }
}
