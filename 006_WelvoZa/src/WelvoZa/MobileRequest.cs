/*
 * Static wrappers for the phone app's server calls. Each method builds its URL from the server URL
 * in the data settings and uses the given RequestConfig, or a default one: DefaultConfig(true) for
 * the user's own data, DefaultConfig() for public reads. It then builds a typed request on the
 * shared rest client and sends it. Success gets the reply reduced to a simple value, and failed
 * gets the RestException. Each call returns the request's coroutine so callers can wait on it.
 * GetTexture returns an enumerator instead, and the page-based calls go through GetPageData.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using IxvoRa.Class;
using IxvoRa.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.Networking;
using ZalteRia;

namespace WelvoZa
{
    /// <summary>
    /// The phone app's requests to its own server that VRRequest.cs does not hold: likes,
    /// favourites, bookings, barrage, orders, share settings. Same pattern: the URL from the data
    /// settings, a RequestConfig (with the login headers for the user's own data), the shared rest
    /// client, and the unwrapped Body handed to success.
    /// </summary>
    internal static partial class MobileRequest
    {
        /// <summary>
        /// Settings-batch path of the app's server side settings; a group name follows.
        /// </summary>
        private const string SettingsUri = "app-management/v1/staticcache/settings-batch/203023/";

        #region 点赞

        /// <param name="tag">content type of the like: 4 on demand, 5 live</param>
        /// <param name="numbers">likes given at once</param>
        public static Coroutine GiveLike(string contId, Action<bool> success, Action<RestException> failed = null,
            RequestConfig config = null, int tag = 4, int numbers = 1)
        {
            // Example: contId abc, tag 5 and numbers 3 give
            // <server>ability/v1/like/give-like/abc?type=5&numbers=3.
            var Url = string.Format("{0}ability/v1/like/give-like/{1}?type={2}&numbers={3}",
                ClassFactory.Instance.dataSetting.GetServerUrl(), contId, tag, numbers);
            // A config passed in is used as it is; null falls back to DefaultConfig(true).
            config = config == null ? RequestConfig.DefaultConfig(true) : config;
            // Posted with an empty body; the content id, type and count travel in the URL.
            var requester =
                ClassFactory.Instance.restClient.BuildRequest<BaseResponseEntity<StandardResponse>>(RestMethod.Post,
                    Url, string.Empty, config);
            // success gets true only for a non-null reply with Code 200. Any other code still
            // reaches success, as false, not failed. failed only gets the RestException the client
            // reports.
            requester.Send(
                body => { success?.Invoke(body != null && body.Code == 200); },
                Error => { failed?.Invoke(Error); }
            );
            // The coroutine lets a caller yield until the request finishes.
            return requester?.coroutine;
        }

        /// <summary>
        /// Uses the same URL pattern and tag default as GiveLike but has no count. The reply is
        /// judged the same way: only Code 200 is true.
        /// </summary>
        public static Coroutine CancelLike(string contId, Action<bool> success, Action<RestException> failed = null,
            RequestConfig config = null, int tag = 4)
        {
            var Url = string.Format("{0}ability/v1/like/cancel-like/{1}?type={2}",
                ClassFactory.Instance.dataSetting.GetServerUrl(), contId, tag);
            config = config == null ? RequestConfig.DefaultConfig(true) : config;
            var requester =
                ClassFactory.Instance.restClient.BuildRequest<BaseResponseEntity<StandardResponse>>(RestMethod.Post,
                    Url, string.Empty, config);
            requester.Send(
                body => { success?.Invoke(body != null && body.Code == 200); },
                Error => { failed?.Invoke(Error); }
            );
            return requester?.coroutine;
        }

        public static Coroutine CheckGiveLikeState(string contId, Action<HasUserLikeModel> success,
            Action<RestException> failed = null, RequestConfig config = null, int tag = 4)
        {
            var Url = string.Format("{0}ability/v1/like/has-user-like/{1}?type={2}",
                ClassFactory.Instance.dataSetting.GetServerUrl(), contId, tag);
            // The like state is per user, so the flagged default config is used, as in GiveLike.
            config = config == null ? RequestConfig.DefaultConfig(true) : config;
            var requester =
                ClassFactory.Instance.restClient.BuildRequest<BaseResponseEntity<HasUserLikeModel>>(RestMethod.Get,
                    Url, config);
            // A null reply or body gives a new HasUserLikeModel with default field values, so
            // success never receives null.
            requester.Send(
                body => { success?.Invoke(body?.Body ?? new HasUserLikeModel()); },
                Error => { failed?.Invoke(Error); }
            );
            return requester?.coroutine;
        }

        /// <summary>
        /// Unlike the other like calls, the count uses DefaultConfig() without the flag.
        /// </summary>
        public static Coroutine GetGiveLikeCount(string contId, Action<int> success,
            Action<RestException> failed = null, RequestConfig config = null, int tag = 4)
        {
            var Url = string.Format("{0}ability/v1/like/like-count/{1}?type={2}",
                ClassFactory.Instance.dataSetting.GetServerUrl(), contId, tag);
            config = config == null ? RequestConfig.DefaultConfig() : config;
            var requester =
                ClassFactory.Instance.restClient.BuildRequest<BaseResponseEntity<int>>(RestMethod.Get, Url, config);
            // A null reply gives 0; the body is the count itself, not a model.
            requester.Send(
                body => { success?.Invoke(body == null ? 0 : body.Body); },
                Error => { failed?.Invoke(Error); }
            );
            return requester?.coroutine;
        }

        #endregion

        #region 收藏

        /// <summary>
        /// The caller fills the request object, and it is serialized as the POST body.
        /// </summary>
        public static Coroutine AddUserFavorites(AddUserFavoritesRequest addUserFavoritesRequest, Action<bool> success,
            Action<RestException> failed = null, RequestConfig config = null)
        {
            var Url = ClassFactory.Instance.dataSetting.GetServerUrl() + "private/uic_new/add-user-favorites/";
            config = config == null ? RequestConfig.DefaultConfig(true) : config;
            var requester =
                ClassFactory.Instance.restClient
                    .BuildRequest<AddUserFavoritesRequest, BaseResponseEntity<StandardResponse>>(RestMethod.Post, Url,
                        addUserFavoritesRequest, config);
            // Comparing isSuccess() with true turns a null reply or null body into false instead
            // of throwing.
            requester.Send(
                body => { success?.Invoke(body?.Body?.isSuccess() == true); },
                Error => { failed?.Invoke(Error); }
            );
            return requester?.coroutine;
        }

        /// <summary>
        /// Whether the user keeps the asset among the favourites; the body maps each asked id to
        /// its answer.
        /// </summary>
        public static Coroutine CheckUserFavorite(string mId, string type, Action<bool> success,
            Action<RestException> failed = null, RequestConfig config = null)
        {
            var Url = ClassFactory.Instance.dataSetting.GetServerUrl() + "private/uic_new/check-user-favorites/";
            config = config == null ? RequestConfig.DefaultConfig(true) : config;
            var requester =
                ClassFactory.Instance.restClient
                    .BuildRequest<CheckUserFavoriterRequest, BaseResponseEntity<Dictionary<string, bool>>>(
                        RestMethod.Post, Url, new CheckUserFavoriterRequest(mId, type), config);
            requester.Send(
                body =>
                {
                    bool has;
                    // True only when the body exists, mId is not null, mId is a key and its value
                    // is true. Example: a body of {"x": true} with mId "y" gives false. The null
                    // check on mId comes before TryGetValue, which throws on a null key.
                    success?.Invoke(body?.Body != null && mId != null && body.Body.TryGetValue(mId, out has) && has);
                },
                Error => { failed?.Invoke(Error); }
            );
            return requester?.coroutine;
        }

        /// <summary>
        /// type is an int here, while CheckUserFavorite takes its type as a string. The request
        /// object built from both values is posted as the body.
        /// </summary>
        public static Coroutine DeleteFavoriteByAssetID(string assetId, int type, Action<bool> success,
            Action<RestException> failed = null, RequestConfig config = null)
        {
            var Url = ClassFactory.Instance.dataSetting.GetServerUrl() + "private/uic_new/delete-user-favorites/";
            config = config == null ? RequestConfig.DefaultConfig(true) : config;
            var requester =
                ClassFactory.Instance.restClient
                    .BuildRequest<DeleteUserFavoritesRequest, BaseResponseEntity<StandardResponse>>(RestMethod.Post,
                        Url, new DeleteUserFavoritesRequest(assetId, type), config);
            requester.Send(
                body => { success?.Invoke(body?.Body?.isSuccess() == true); },
                Error => { failed?.Invoke(Error); }
            );
            return requester?.coroutine;
        }

        #endregion

        #region 预约

        public static Coroutine QuerySubscribeStatus(string sourceId, Action<bool> success,
            Action<RestException> failed = null, RequestConfig config = null)
        {
            // The source id is appended to the path as given.
            var Url = ClassFactory.Instance.dataSetting.GetServerUrl() + "private/uic_new/subscribe-status/" + sourceId;
            config = config == null ? RequestConfig.DefaultConfig(true) : config;
            var requester =
                ClassFactory.Instance.restClient
                    .BuildRequest<BaseResponseEntity<SubscribeStatusModel>>(RestMethod.Get, Url, config);
            // A null reply, a null body or IsSubscribe false all give false.
            requester.Send(
                body => { success?.Invoke(body?.Body?.IsSubscribe == true); },
                Error => { failed?.Invoke(Error); }
            );
            return requester?.coroutine;
        }

        /// <summary>
        /// success gets the created subscription, or null when the reply or body is missing.
        /// </summary>
        public static Coroutine AddSubscribe(AddSubscribeRequest addSubscribeRequest, Action<SubscribeModel> success,
            Action<RestException> failed = null, RequestConfig config = null)
        {
            var Url = ClassFactory.Instance.dataSetting.GetServerUrl() + "private/uic_new/add-subscribe";
            config = config == null ? RequestConfig.DefaultConfig(true) : config;
            var requester =
                ClassFactory.Instance.restClient
                    .BuildRequest<AddSubscribeRequest, BaseResponseEntity<SubscribeModel>>(RestMethod.Post, Url,
                        addSubscribeRequest, config);
            requester.Send(
                body => { success?.Invoke(body?.Body); },
                Error => { failed?.Invoke(Error); }
            );
            return requester?.coroutine;
        }

        public static Coroutine DelSubscribe(string sourceId, Action<SubscribeModel> success,
            Action<RestException> failed = null, RequestConfig config = null)
        {
            var Url = ClassFactory.Instance.dataSetting.GetServerUrl() + "private/uic_new/delete-subscribe/" + sourceId;
            config = config == null ? RequestConfig.DefaultConfig(true) : config;
            // Deletion is a POST with an empty body; the id is carried in the path.
            var requester =
                ClassFactory.Instance.restClient
                    .BuildRequest<BaseResponseEntity<SubscribeModel>>(RestMethod.Post, Url, string.Empty, config);
            requester.Send(
                body => { success?.Invoke(body?.Body); },
                Error => { failed?.Invoke(Error); }
            );
            return requester?.coroutine;
        }

        #endregion

        #region 弹幕

        /// <summary>
        /// success defaults to null, so a caller may rely on the coroutine alone. A null request
        /// throws before anything is sent.
        /// </summary>
        public static Coroutine SearchBarrage(SearchBarrageRequest searchBarrageRequest,
            Action<SearchBarrageMode> success = null, Action<RestException> failed = null, RequestConfig config = null)
        {
            // ToStringUri supplies the text appended after the search path, built from the same
            // request object.
            var Url = ClassFactory.Instance.dataSetting.GetServerUrl() + "barrage/v1/search" +
                      searchBarrageRequest.ToStringUri(searchBarrageRequest);
            // Reading barrage uses DefaultConfig() without the flag; sending, below, uses
            // DefaultConfig(true).
            config = config == null ? RequestConfig.DefaultConfig() : config;
            var requester =
                ClassFactory.Instance.restClient
                    .BuildRequest<BaseResponseEntity<SearchBarrageMode>>(RestMethod.Get, Url, config);
            requester.Send(
                body => { success?.Invoke(body?.Body); },
                Error => { failed?.Invoke(Error); }
            );
            return requester?.coroutine;
        }

        /// <summary>
        /// The request object is posted as the body; success gets the stored barrage model, or
        /// null.
        /// </summary>
        public static Coroutine SendBarrage(SendBarrageRequest sendBarrageRequest, Action<BarrageMode> success = null,
            Action<RestException> failed = null, RequestConfig config = null)
        {
            var Url = ClassFactory.Instance.dataSetting.GetServerUrl() + "barrage/v1/send";
            config = config == null ? RequestConfig.DefaultConfig(true) : config;
            var requester =
                ClassFactory.Instance.restClient
                    .BuildRequest<SendBarrageRequest, BaseResponseEntity<BarrageMode>>(RestMethod.Post, Url,
                        sendBarrageRequest, config);
            requester.Send(
                body => { success?.Invoke(body?.Body); },
                Error => { failed?.Invoke(Error); }
            );
            return requester?.coroutine;
        }

        #endregion

        #region 配置与分享

        /// <summary>
        /// The channel page share setting: its paramValue holds the share urls and the switch.
        /// </summary>
        public static Coroutine getChanelShareSwitch(Action<LegaoGetShareLink> success,
            Action<RestException> failed = null, RequestConfig config = null)
        {
            // Example: appending the group name gives
            // <server>app-management/v1/staticcache/settings-batch/203023/LegaoShare.
            var Url = ClassFactory.Instance.dataSetting.GetServerUrl() + SettingsUri + "LegaoShare";
            config = config == null ? RequestConfig.DefaultConfig() : config;
            var requester =
                ClassFactory.Instance.restClient
                    .BuildRequest<BaseResponseEntity<Dictionary<string, LegaoGetShareLink>>>(RestMethod.Get, Url,
                        config);
            // The reply maps setting names to values. Only the first value is passed on, or null
            // when the map is empty or missing.
            requester.Send(
                body => { success?.Invoke(body?.Body?.Values.FirstOrDefault()); },
                Error => { failed?.Invoke(Error); }
            );
            return requester?.coroutine;
        }

        /// <summary>
        /// Share texts of a page: the page's extraData carries them.
        /// </summary>
        public static Coroutine GetH5SharePageData(string pageId, Action<H5ShareModel> success,
            Action<RestException> failed = null, RequestConfig config = null)
        {
            // GetPageData fetches the page; this callback only picks out the share block, and
            // failed and config pass through unchanged.
            return GetPageData(pageId, page =>
            {
                // Stays null when the page or its extraData is missing, and success still runs,
                // with null.
                H5ShareModel share = null;
                if (page?.extraData != null)
                {
                    // extraData is converted through a JObject, so whatever its runtime type, the
                    // properties with matching names map onto H5ShareModel.
                    share = JObject.FromObject(page.extraData).ToObject<H5ShareModel>();
                }
                success?.Invoke(share);
            }, failed, config);
        }

        /// <summary>
        /// The search page's hot words: the notices of its first component that has some, and the
        /// recommended words of the next one.
        /// </summary>
        public static Coroutine GetHotSearchWordForCardboard(string pageId, Action<List<NoticesModel>> success,
            Action<List<NoticesModel>> hotRecommend, Action<RestException> failed = null, RequestConfig config = null)
        {
            // The page fetch and its error path belong to GetPageData; both callbacks run from
            // this one page callback.
            return GetPageData(pageId, page =>
            {
                List<List<NoticesModel>> noticeLists = new List<List<NoticesModel>>();
                // Pages may carry their groups under groups or under data; groups is used when
                // both are present.
                List<GroupModel> groups = page?.groups ?? page?.data;
                if (groups != null)
                {
                    foreach (GroupModel group in groups)
                    {
                        if (group?.components == null)
                        {
                            // Null groups and groups without components are skipped, and the scan
                            // goes on.
                            continue;
                        }
                        foreach (ComponentModel comp in group.components)
                        {
                            object notices;
                            // A component counts only when its extraData has a non-null notices
                            // entry; that value is converted to a list of NoticesModel.
                            if (comp?.extraData != null && comp.extraData.TryGetValue("notices", out notices) && notices != null)
                            {
                                noticeLists.Add(JToken.FromObject(notices).ToObject<List<NoticesModel>>());
                            }
                        }
                    }
                }
                // Only the first two lists found, in page order, are used: the first goes to
                // success and the second to hotRecommend, and a missing one gives null. Example:
                // three components with notices give lists 0 and 1, and the third is ignored.
                success?.Invoke(noticeLists.Count > 0 ? noticeLists[0] : null);
                hotRecommend?.Invoke(noticeLists.Count > 1 ? noticeLists[1] : null);
            }, failed, config);
        }

        /// <summary>
        /// The product packages the search works in (productId, its mark word, the LeGao flag).
        /// </summary>
        public static Coroutine GetSearchPkglds(Action<List<ProductPackageModel>> success,
            Action<RestException> failed = null, RequestConfig config = null)
        {
            // 203023 is the same value that appears in the settings path above.
            var Url = ClassFactory.Instance.dataSetting.GetServerUrl() + "app-management/product-package/page-list/203023";
            config = config == null ? RequestConfig.DefaultConfig() : config;
            var requester =
                ClassFactory.Instance.restClient
                    .BuildRequest<BaseResponseEntity<List<ProductPackageModel>>>(RestMethod.Get, Url, config);
            requester.Send(
                body => { success?.Invoke(body?.Body); },
                Error => { failed?.Invoke(Error); }
            );
            return requester?.coroutine;
        }

        /// <summary>
        /// Loads a picture through the SDK's texture request (cached when isCache); success gets
        /// the texture and its size in bytes. The returned enumerator drives the download.
        /// </summary>
        public static IEnumerator GetTexture(string path, Action<Texture2D, int> success, Action<string> failed = null,
            bool isCache = true)
        {
            // The texture request comes from the resource client, not the rest client, so no
            // RequestConfig applies and failed gets a string instead of a RestException.
            TextureRequest request = ClassFactory.Instance.unityResourceClient.BuildTextureRequest(path, isCache);
            request.Send(success, failed);
            return request.iEnumerator;
        }

        #endregion

        #region 订单

        /// <summary>
        /// Prices of the goods; success also gets the reply's json, which the native pay page takes.
        /// </summary>
        public static Coroutine GetSalePrice(List<SalePriceRequest> salePriceRequest, Action<SalePriceModel, string> success,
            Action<RestException> failed = null, RequestConfig config = null)
        {
            // The price list is sent in the query string: it is serialized to JSON, then
            // URL-escaped as UTF-8 so that quotes, braces and commas survive. For example, a
            // double quote becomes %22.
            string json = Singleton<JsonObjectSerializer>.Instance.Serialize(salePriceRequest);
            string escaped = UnityWebRequest.EscapeURL(json, System.Text.Encoding.UTF8);
            // The escaped JSON is the value of the single request parameter.
            string Url = ClassFactory.Instance.dataSetting.GetServerUrl() + "order/v1/sales-pricing" + "?request=" + escaped;
            config = config == null ? RequestConfig.DefaultConfig(true) : config;
            var requester =
                ClassFactory.Instance.restClient
                    .BuildRequest<BaseResponseEntity<SalePriceModel>>(RestMethod.Get, Url, config);
            requester.Send(
                body =>
                {
                    // Only code 200 carries a price; any other answer gives a null model with the
                    // raw json.
                    if (body != null && body.Code == 200)
                    {
                        // ResponseJson is read from the requester captured by the lambda, so the
                        // raw text is passed along with the parsed body.
                        success?.Invoke(body.Body, requester.ResponseJson);
                    }
                    else
                    {
                        success?.Invoke(null, requester.ResponseJson);
                    }
                },
                Error => { failed?.Invoke(Error); }
            );
            return requester?.coroutine;
        }

        /// <summary>
        /// The programs the user has bought.
        /// </summary>
        public static Coroutine GetPurchaseListData(Action<List<PurchasedProgramModel>> success,
            Action<RestException> failed = null, RequestConfig config = null)
        {
            // Authenticated with the flagged default config, since the list is the user's own.
            var Url = ClassFactory.Instance.dataSetting.GetServerUrl() + "order/v1/purchased-programs";
            config = config == null ? RequestConfig.DefaultConfig(true) : config;
            var requester =
                ClassFactory.Instance.restClient
                    .BuildRequest<BaseResponseEntity<PurchaseVideoModel>>(RestMethod.Get, Url, config);
            // Only the list inside the body is passed on; a null reply or body gives null.
            requester.Send(
                body => { success?.Invoke(body?.Body?.purchasedProgramList); },
                Error => { failed?.Invoke(Error); }
            );
            return requester?.coroutine;
        }

        /// <summary>
        /// The user's orders, a page at a time; success gets whether the server answered 200.
        /// </summary>
        public static Coroutine GetOrderListData(OrderListRequest orderListRequest, Action<bool, List<OrderItemModel>> success,
            Action<RestException> failed = null, RequestConfig config = null)
        {
            // The paging fields come from the request's own ToStringUri text, appended after the
            // path.
            var Url = ClassFactory.Instance.dataSetting.GetServerUrl() + "order/v1/order-list" +
                      orderListRequest.ToStringUri(orderListRequest);
            config = config == null ? RequestConfig.DefaultConfig(true) : config;
            var requester =
                ClassFactory.Instance.restClient
                    .BuildRequest<BaseResponseEntity<List<OrderItemModel>>>(RestMethod.Get, Url, config);
            // Unlike most calls here, a non-200 reply still passes its body, together with false,
            // so the caller decides how to handle it.
            requester.Send(
                body => { success?.Invoke(body != null && body.Code == 200, body?.Body); },
                Error => { failed?.Invoke(Error); }
            );
            return requester?.coroutine;
        }

        /// <summary>
        /// Reports an Apple purchase (its receipt and step) so the server books the order.
        /// </summary>
        public static Coroutine IOSCreatReverseOrder(IOSResverOrderRequest iosResverOrderRequest,
            Action<IOSResverOrderResponseModel> success, Action<RestException> failed = null, RequestConfig config = null)
        {
            // The request object is posted as the body with the flagged default config.
            var Url = ClassFactory.Instance.dataSetting.GetServerUrl() + "order/v1/iap/reverse-order";
            config = config == null ? RequestConfig.DefaultConfig(true) : config;
            var requester =
                ClassFactory.Instance.restClient
                    .BuildRequest<IOSResverOrderRequest, BaseResponseEntity<IOSResverOrderResponseModel>>(
                        RestMethod.Post, Url, iosResverOrderRequest, config);
            // A missing body gives a new empty model, so success always receives an object.
            requester.Send(
                body => { success?.Invoke(body?.Body ?? new IOSResverOrderResponseModel()); },
                Error => { failed?.Invoke(Error); }
            );
            return requester?.coroutine;
        }

        /// <summary>
        /// The check state of Apple purchases by transaction id.
        /// </summary>
        public static Coroutine IOSCheckOrder(IOSOrderCheckClass iosOrderCheck, Action<IOSOrderCheckResponseModel> success,
            Action<RestException> failed = null, RequestConfig config = null)
        {
            var Url = ClassFactory.Instance.dataSetting.GetServerUrl() + "order/v1/iap/receipt-records";
            config = config == null ? RequestConfig.DefaultConfig(true) : config;
            var requester =
                ClassFactory.Instance.restClient
                    .BuildRequest<IOSOrderCheckClass, BaseResponseEntity<IOSOrderCheckResponseModel>>(
                        RestMethod.Post, Url, iosOrderCheck, config);
            // Same fallback as the reverse order: an empty model instead of null.
            requester.Send(
                body => { success?.Invoke(body?.Body ?? new IOSOrderCheckResponseModel()); },
                Error => { failed?.Invoke(Error); }
            );
            return requester?.coroutine;
        }

        #endregion

        #region 更新

        /// <summary>
        /// Whether a newer app version exists for this build (terminal 1 Android, 2 iOS).
        /// </summary>
        public static Coroutine GetUpdateInfo(string versionCode, Action<UpdateModel> success,
            Action<RestException> failed = null, RequestConfig config = null)
        {
            // Any platform other than iPhone, the editor included, is sent as 1.
            int terminalType = Application.platform == RuntimePlatform.IPhonePlayer ? 2 : 1;
            // Example: an Android build at version 120 requests
            // <server>app-management/v1/staticcache/check/203023/1/<channel>/120.
            var Url = string.Format("{0}app-management/v1/staticcache/check/203023/{1}/{2}/{3}",
                ClassFactory.Instance.dataSetting.GetServerUrl(), terminalType, GlobalConstant.CHANNEL, versionCode);
            config = config == null ? RequestConfig.DefaultConfig() : config;
            var requester =
                ClassFactory.Instance.restClient.BuildRequest<BaseResponseEntity<UpdateModel>>(RestMethod.Get, Url, config);
            requester.Send(
                body => { success?.Invoke(body?.Body); },
                Error => { failed?.Invoke(Error); }
            );
            return requester?.coroutine;
        }

        #endregion

        #region 用户

        public static Coroutine GetUserInfo(string userId, Action<UserInfoModel> success,
            Action<RestException> failed = null, RequestConfig config = null)
        {
            // The user id is appended as given; a null id leaves the path ending in user-info/.
            var Url = ClassFactory.Instance.dataSetting.GetServerUrl() + "user/v1/user-info/" + userId;
            config = config == null ? RequestConfig.DefaultConfig(true) : config;
            var requester =
                ClassFactory.Instance.restClient
                    .BuildRequest<BaseResponseEntity<UserInfoModel>>(RestMethod.Get, Url, config);
            requester.Send(
                body => { success?.Invoke(body?.Body); },
                Error => { failed?.Invoke(Error); }
            );
            return requester?.coroutine;
        }

        /// <summary>
        /// Same pattern as GetUserInfo on the member-info path; success may get null.
        /// </summary>
        public static Coroutine GetMemberInfo(string userId, Action<MemberInfoModelData> success,
            Action<RestException> failed = null, RequestConfig config = null)
        {
            var Url = ClassFactory.Instance.dataSetting.GetServerUrl() + "user/v1/member-info/" + userId;
            config = config == null ? RequestConfig.DefaultConfig(true) : config;
            var requester =
                ClassFactory.Instance.restClient
                    .BuildRequest<BaseResponseEntity<MemberInfoModelData>>(RestMethod.Get, Url, config);
            requester.Send(
                body => { success?.Invoke(body?.Body); },
                Error => { failed?.Invoke(Error); }
            );
            return requester?.coroutine;
        }

        /// <summary>
        /// The user's membership contracts (each asset with its terms).
        /// </summary>
        public static Coroutine GetCanCheckBackInfo(string userId, Action<List<CanCheckBackInfoModel>> success,
            Action<RestException> failed = null, RequestConfig config = null)
        {
            var Url = ClassFactory.Instance.dataSetting.GetServerUrl() + "user/v1/member-contracts/" + userId;
            config = config == null ? RequestConfig.DefaultConfig(true) : config;
            var requester =
                ClassFactory.Instance.restClient
                    .BuildRequest<BaseResponseEntity<List<CanCheckBackInfoModel>>>(RestMethod.Get, Url, config);
            // A null reply gives null, not an empty list.
            requester.Send(
                body => { success?.Invoke(body?.Body); },
                Error => { failed?.Invoke(Error); }
            );
            return requester?.coroutine;
        }

        /// <summary>
        /// Changes one field of the user's details; the body names the field and its new value.
        /// </summary>
        public static Coroutine UpdateUserInfo(string userId, string key, string value,
            Action<UpdateUserInfoDataModel> success, Action<RestException> failed = null, RequestConfig config = null)
        {
            var Url = ClassFactory.Instance.dataSetting.GetServerUrl() + "user/v1/user-info/update/" + userId;
            config = config == null ? RequestConfig.DefaultConfig(true) : config;
            // One field per call: the body is a single-entry object {key: value}. A null key
            // throws ArgumentNullException here, before any request is sent.
            Dictionary<string, string> fields = new Dictionary<string, string> { { key, value } };
            var requester =
                ClassFactory.Instance.restClient
                    .BuildRequest<Dictionary<string, string>, BaseResponseEntity<UpdateUserInfoDataModel>>(
                        RestMethod.Post, Url, fields, config);
            requester.Send(
                body => { success?.Invoke(body?.Body); },
                Error => { failed?.Invoke(Error); }
            );
            return requester?.coroutine;
        }

        /// <summary>
        /// Sends the SMS code that confirms cancelling the auto-renewing membership to the user's
        /// phone; code 200 in the reply means it was sent.
        /// </summary>
        public static Coroutine GetUnsubscribeSmsCode(string userId, string mobile, Action<UnsubscribeSmsInfoModel> success,
            Action<RestException> failed = null, RequestConfig config = null)
        {
            // The user id goes in the path, and the phone number goes in the POST body under
            // mobile.
            var Url = ClassFactory.Instance.dataSetting.GetServerUrl() + "user/v1/member-contracts/unsubscribe-sms/" + userId;
            config = config == null ? RequestConfig.DefaultConfig(true) : config;
            Dictionary<string, string> fields = new Dictionary<string, string> { { "mobile", mobile } };
            // This reply type is the model itself, not wrapped in BaseResponseEntity, so success
            // gets the whole reply and the caller checks its code.
            var requester =
                ClassFactory.Instance.restClient
                    .BuildRequest<Dictionary<string, string>, UnsubscribeSmsInfoModel>(RestMethod.Post, Url, fields, config);
            requester.Send(
                body => { success?.Invoke(body); },
                Error => { failed?.Invoke(Error); }
            );
            return requester?.coroutine;
        }

        /// <summary>
        /// Cancels the auto-renewal of the membership contract made by the given order, confirmed
        /// with the SMS code; code 200 in the reply means it was cancelled.
        /// </summary>
        public static Coroutine MemberUnsubscribe(string userId, string orderId, string smsCode,
            Action<MemberUnsubscribeInfoModel> success, Action<RestException> failed = null, RequestConfig config = null)
        {
            var Url = ClassFactory.Instance.dataSetting.GetServerUrl() + "user/v1/member-contracts/unsubscribe/" + userId;
            config = config == null ? RequestConfig.DefaultConfig(true) : config;
            // orderId selects the contract, and smsCode is the code sent by GetUnsubscribeSmsCode;
            // both go in the POST body.
            Dictionary<string, string> fields = new Dictionary<string, string>
            {
                { "orderId", orderId },
                { "smsCode", smsCode }
            };
            // As with the SMS call, the reply is read unwrapped and passed whole to success.
            var requester =
                ClassFactory.Instance.restClient
                    .BuildRequest<Dictionary<string, string>, MemberUnsubscribeInfoModel>(RestMethod.Post, Url, fields, config);
            requester.Send(
                body => { success?.Invoke(body); },
                Error => { failed?.Invoke(Error); }
            );
            return requester?.coroutine;
        }

        #endregion
    }
}
