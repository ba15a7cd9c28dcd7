/*
 * Models for keyword search, suggestions and subscriptions. SearchRequest fills most of its fields
 * with fixed values or values read at construction, leaving page number and keyword to its
 * constructor, and SearchModel returns grouped results whose entries may be a short asset, a
 * cluster, related long media or a star's media. PortalContentVOModel is the shared, self-nesting
 * content record used throughout. AddSubscribeRequest and SuggestRequest are small request bodies,
 * and the subscribe models carry counts and a status flag.
 */
using System;
using UnityEngine.Networking;
using ZalteRia;
using System.Collections.Generic;
using Newtonsoft.Json;
using IxvoRa.Class;
using IxvoRa.UI;
using UnityEngine.SceneManagement;

namespace WelvoZa
{
    public class SearchRequest
    {
        /// <summary>
        /// Internal members are serialized only because of JsonProperty; the public ones are
        /// included by default.
        /// </summary>
        [Newtonsoft.Json.JsonProperty] 
        internal string appVersion = UnityEngine.Application.version;
        [Newtonsoft.Json.JsonProperty("ct")] 
        internal string channeltype = "vr";
        [Newtonsoft.Json.JsonProperty] 
        internal string contDisplayType;
        [Newtonsoft.Json.JsonProperty] 
        internal string copyrightArea;
        [Newtonsoft.Json.JsonProperty] 
        internal string keyword;

        /// <summary>
        /// These public members have no default and stay null until a caller sets them.
        /// </summary>
        public string mediaClusterPerPageSize;
        public string mediaShape;
        public string pid;
        [Newtonsoft.Json.JsonProperty] 
        internal string pageNum;
        public string starId;
        public string userId;
        public List<SearchGroupFilter> searchGroupFilterList;

        /// <summary>
        /// These string defaults are sent as they stand with every request unless a caller
        /// overwrites them.
        /// </summary>
        public string isCorrectWord = "1";
        public string isTonkenSearch = "0";
        public string msisdn = "123456789";
        [Newtonsoft.Json.JsonProperty] 
        internal string packId = Singleton<ClassFactory>.Instance.dataSetting.CurrentDataSetting().PACKID;
        public string type = "0";
        public string perPageSize = "10";
        public string searchScene = "1";
        /// <summary>
        /// A new GUID per instance, so two requests never share a sid.
        /// </summary>
        [Newtonsoft.Json.JsonProperty] 
        internal string sid = Guid.NewGuid().ToString();

        /// <summary>
        /// The internal constructor leaves pageNum and keyword null; since both fields are
        /// internal, the public constructor is how code outside the assembly sets them.
        /// </summary>
        internal SearchRequest()
        {
        }

        public SearchRequest(string pageNum, string keyword)
        {
            this.pageNum = pageNum;
            this.keyword = keyword;
        }
    }

    public class SearchGroupFilter
    {
        public List<SearchGroupItem> itemList;
        public string type;
    }

    public class SearchGroupItem
    {
        public string itemSearchName;
        public string itemShowName;
    }

    public class SearchModel
    {
        public List<ContDisplayTypeModel> contDisplayTypeList;
        public List<string> highLightList;
        /// <summary>
        /// Nullable, so absent values stay null instead of becoming 0.
        /// </summary>
        public int? isRecommend;
        public string recoveryResult;
        public int? recoveryType;
        public string sid;

        public int totalPage;
        public int currentPage;
        public int totalCount;
        public List<PortalContentInfoModel> contentInfoList;

    }

    public class ContDisplayTypeModel
    {
        public string name;
        public string type;
        public string value;
    }

    public class PortalContentInfoModel : IStatisticable
    {
        /// <summary>
        /// Defaults to 0 when the JSON omits it.
        /// </summary>
        public int contentType = 0;
        public PortalContentVOModel shortMediaAsset;
        public PortalMediaClusterInfoModel mediaClusterInfo;
        public List<PortalContentVOModel> relatedLongMedias;
        public PortalStarLongMediaModel starMedia;
        /// <summary>
        /// Only shortMediaAsset is consulted; entries that carry just a cluster, related long media
        /// or star media return null.
        /// </summary>
        public ActionModel GetAction()
        {
            if (shortMediaAsset != null)
                return shortMediaAsset.action;
            return null;
        }
    }

    public class PortalContentVOModel
    {
        public ActionModel action;
        public string actor;
        public string contDisplayType;
        public string contFormType;
        public string contentStyle;
        public string contentType;
        public string detail;
        public string assetID;
        public string director;
        public PortalExtraDataVOModel extraData;
        public string iQiyiLogo;
        public int? isLong;
        public string mediaSize;
        public string mediaSource;
        public string mode;
        public string name;
        public string pID;
        public string pageNum;
        public PicsModel pics;
        public PicsModel h5pics;
        public string playCountdown;
        public string programHost;
        public string programType;
        public string programTypeV2;
        public string publishTime;
        /// <summary>
        /// Content records nest themselves in recommendLongVideos, relatedShortVideos, subVideos
        /// and ugc, so one response can form a tree of any depth.
        /// </summary>
        public List<PortalContentVOModel> recommendLongVideos;
        public string recordIndex;
        public List<PortalContentVOModel> relatedShortVideos;
        public string score;
        public string subTitle;
        public List<PortalContentVOModel> subVideos;
        public TipModel tip;
        public string title;
        public string updateDesc;
        public string updateEP;
        public string updateTimeDesc;
        public string updateV;
        public string videoType;
        public string way;
        public string year;
        public string haveDetailsPage;

        public string uploader;
        public string openDesc;
        public string openUrl;
        public PortalContentVOModel ugc;

        public SubTxtModel subTxt;

    }

    public class PortalMediaClusterInfoModel
    {
        public string clusterName;
        public List<PortalContentVOModel> mediaAssetList;
        public int resultNum;
        public string pageId;
        public string url;
    }

    public class PortalStarLongMediaModel
    {
        public StarInfoModel starInfo;
        public List<PortalContentVOModel> longMediaAssetList;
        public List<ContDisplayTypeModel> contDisplayTypeList;
    }

    public class PortalExtraDataVOModel
    {
        public List<EpisodeItemModel> episodeList;
        public int episodeSize;
        public List<string> episodes;
        public List<string> episodesNames;
        public List<string> episodesTips;
    }

    public class StarInfoModel
    {
        public string birthPlace;
        public string brief;
        public string recommends;
        public string starBirthday;
        public string starId;
        public string starImg;
        public string starName;
        public string starVocation;
    }

    public class EpisodeItemModel
    {
        public string duration;
        public string name;
        public PicsModel pics;
        public string programId;
        public string tip;
    }

    public class SearchPkgIdsModel
    {
        public ProductPkgDataModel ProductPkg;
    }

    public class ProductPkgDataModel
    {
        public string paramKey;
        public string paramValue;
        public string grayValues;
        public int type;
        public string extData;
        public string sysType;
        public string desc;
        public int status;
    }

    public class ProductPkgValueModel
    {
        public string pkgIdsSingleOrder;
        public string loadingTip;
        public string pkgIds;
    }

    public class ProductPackageModel
    {
        public string id;
        public string appId;
        public string productId;
        public string productName;
        public string search;
        public string leGao;
        public string markWord;
    }

    public class SuggestModel
    {
        public List<string> suggestList;
        public List<string> highLightList;
    }

    public class SuggestRequest
    {
        public string appVersion;
        /// <summary>
        /// The suggestion text is sent and read under the key "k".
        /// </summary>
        [Newtonsoft.Json.JsonProperty (PropertyName = "k")]
        public string SuggestWords;
        public string msisdn;
        public string packId;
        public string sid;
        public string useId;
    }

    public class AddSubscribeRequest
    {
        [Newtonsoft.Json.JsonProperty]
        internal string SourceId;
        public string Title;
        public string SubTitle;
        public string StartTime;
        public string EndTime;
        public string Pics;

        /// <summary>
        /// Type is "2" after every constructor unless overwritten.
        /// </summary>
        public string Type = "2";
        
        /// <summary>
        /// Private, and SourceId is internal, so code outside the assembly sets SourceId only
        /// through the public constructors.
        /// </summary>
        AddSubscribeRequest()
        {
        }

        /// <summary>
        /// Leaves title, subtitle, times and pics null.
        /// </summary>
        public AddSubscribeRequest(string sourceId)
        {
            SourceId = sourceId;
        }

        public AddSubscribeRequest(string sourceId,string title,string subTitle,string startTime,string endTime,string picUrl)
        {
            SourceId = sourceId;
            Title = title;
            SubTitle = subTitle;
            StartTime = startTime;
            EndTime = endTime;
            Pics = picUrl;
        }
    }

    

    /// <summary>
    /// Both counts are ints and read as 0 when absent; IsSubscribe below reads as false.
    /// </summary>
    public class SubscribeModel
    {
        public int Count;
        public int CountTo;
    }

    public class SubscribeStatusModel
    {
        public bool IsSubscribe;
    }
}
