/*
 * Member, account, update and navigation models exchanged with the server as JSON, with a few
 * members that derive values from the received fields. UpdateModel.ForceUpdate decides from reNew
 * and the first forced version whether an update is mandatory. FullcontractModel converts its
 * memberType string through MemberInfoModel.GetMemberType each time it is set, and
 * CanCheckBackInfoModel.GetTemp scans those converted values to pick one contract's index.
 * UpdateUserInfoDataModel maps its status code to UpdateUserResultType, and the navigation classes
 * nest bottom bars, top bars and their buttons with action parameters.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
namespace WelvoZa
{
    public class TVStationProgramDateData
    {
        public System.DateTime dateTime;
    }

    [System.Serializable]
    public class PayOrderRequest
    {
        /// <summary>
        /// These fields are internal, so the JsonProperty attribute is what makes Newtonsoft
        /// include them when serialising; finalPagUrl and orderId are public and are included by
        /// default.
        /// </summary>
        [Newtonsoft.Json.JsonProperty] internal string phone;
        [Newtonsoft.Json.JsonProperty] internal string appVersion;
        [Newtonsoft.Json.JsonProperty] internal string channelId;
        [Newtonsoft.Json.JsonProperty] internal string contentId;
        [Newtonsoft.Json.JsonProperty] internal string copyrightTerminal;
        [Newtonsoft.Json.JsonProperty] internal string deviceType;
        [Newtonsoft.Json.JsonProperty] internal string merchandiseId;
        [Newtonsoft.Json.JsonProperty] internal string merchandiseType;
        [Newtonsoft.Json.JsonProperty] internal string operatorId;
        [Newtonsoft.Json.JsonProperty] internal string osName;
        [Newtonsoft.Json.JsonProperty] internal string payMethod;
        [Newtonsoft.Json.JsonProperty] internal string reqType;
        [Newtonsoft.Json.JsonProperty] internal string resultUrl;
        [Newtonsoft.Json.JsonProperty] internal string userId;

        public string finalPagUrl;
        public string orderId;

        public PayOrderRequest()
        {

        }
    }

    public class UpdateModel
    {
        /// <summary>
        /// APP指定当前版本号
        /// </summary>
        public string version;
        /// <summary>
        /// APP版本标识
        /// </summary>
        public long versionCode;
        /// <summary>
        /// APP端类型
        /// 1:Android
        /// 2:IOS
        /// </summary>
        public int terminalType;
        /// <summary>
        /// 是否需要强制更新
        /// TRUE表示是，FALSE表示不是
        /// </summary>
        public bool reNew;
        /// <summary>
        /// 强制更新版本号
        /// </summary>
        public string[] forceVersionId;
        /// <summary>
        /// 缓存清理标识
        /// </summary>
        public bool delCache;
        /// <summary>
        /// 是否已最新版本
        /// TRUE表示已是最新版本，FALSE表示不是
        /// </summary>
        public bool latestVersion;
        /// <summary>
        /// APK升级功能开关
        /// TRUE表示打开，FALSE表示关闭
        /// </summary>
        public bool grayStatus;
        /// <summary>
        /// 订购信息状态提示【一句话，查询一次后服务器将状态清除】
        /// </summary>
        public string tips;
        /// <summary>
        /// 系统级提示【多次查询接口均返回】
        /// </summary>
        public string message;
        /// <summary>
        /// 升级方式
        /// gp : 跳转google paly
        /// apk : app更新
        /// </summary>
        public string downLoadType;
        /// <summary>
        /// 跳转Google play链接或APK下载地址
        /// </summary>
        public string downloadUrl;
        /// <summary>
        /// 二维码扫描下载地址
        /// </summary>
        public string pageUrl;

        /// <summary>
        /// 渠道匹配路由ID
        /// </summary>
        public string channelMruleId;

        /// <summary>
        /// 前端是否弹出提示更新
        /// </summary>
        public bool popupPrompt;

        /// <summary>
        /// Without a forced-version list the answer is reNew alone. Otherwise only the first entry
        /// is read: with reNew true and ["120"], currentVersion 118 gives true and currentVersion
        /// 120 gives false. With reNew false the result is always false.
        /// </summary>
        public bool ForceUpdate(long currentVersion)
        {
            if (forceVersionId == null || forceVersionId.Length == 0)
            {
                return reNew;
            }

            // The entry is parsed as an int but compared with a long; text that is not an integer,
            // or is beyond int range, becomes -1, which forces the update whenever reNew is true.
            int version;
            if (!int.TryParse(forceVersionId[0], out version))
            {
                version = -1;
            }

            return reNew && (version == -1 || version > currentVersion);
        }
    }

    // 存储用户余额信息
    [System.Serializable]
    public class CanCheckBackInfoModel
    {
        /// <summary>
        /// 支付名称
        /// </summary>
        public string assetName;

        /// <summary>
        /// //会员时长数据
        /// </summary>
        public List<FullcontractModel> fullcontracts;

        /// <summary>
        /// 5G专享(terminal_5G)  全端专享(ALL_TERMINAL)
        /// </summary>
        public string assetType;

        /// <summary>
        /// Recomputed on every read; nothing is cached, so changes to fullcontracts show up at
        /// once.
        /// </summary>
        public int temp { get { return GetTemp(fullcontracts); } }

        /// <summary>
        /// Returns an index into fullcontracts, not a time. Only Member_VR entries count; among
        /// them, serviceTag "2" entries win over the rest, and within each group the latest end
        /// time that passes Helper.JudgeDateTime is kept. For [VR tag "8" end 300, VR tag "2" end
        /// 100, 5G end 500], assuming each end time passes that check, the result is 1.
        /// </summary>
        public int GetTemp(List<FullcontractModel> fullcontracts)
        {
            int indexVR = -1;
            int index5G = -1;
            long timeVR = 0;
            long time5G = 0;
            // fullcontracts must be non-null, since the loop reads Count directly.
            for (int i = 0; i < fullcontracts.Count; i++)
            {
                var _fullcontract = fullcontracts[i];
                if (_fullcontract.memberTypeValue == MemberType.Member_VR)
                {
                    if (_fullcontract.serviceTag == "2")
                    {
                        var endTime = _fullcontract.endTime;
                        // The >= comparison lets a later entry with an equal end time replace an
                        // earlier one, and because the running maximum starts at 0, negative end
                        // times are never picked.
                        if (Helper.JudgeDateTime(endTime) && endTime >= timeVR)
                        {
                            timeVR = endTime;
                            indexVR = i;
                        }
                    }
                    else
                    {
                        // Reached by Member_VR entries whose serviceTag is not "2", null included;
                        // their index is used only if no "2" entry qualified.
                        var endTime = _fullcontract.endTime;
                        if (Helper.JudgeDateTime(endTime) && endTime >= time5G)
                        {
                            time5G = endTime;
                            index5G = i;
                        }
                    }
                }
            }
            if (indexVR >= 0)
            {
                return indexVR;
            }
            else if (index5G >= 0)
            {
                return index5G;
            }
            else
            {
                // 0 doubles as the fallback, so it is returned both for a match at the first entry
                // and for no match at all, including an empty list.
                return 0;
            }
        }
    }

    // 会员详情模型
    [System.Serializable]
    public class FullcontractModel
    {
        public string id;

        public string orderId;

        private string _memberType;

        /// <summary>
        /// 会员类型，5G(smallvr) 全端(bigvr)
        /// </summary>
        public string memberType
        {
            get { return _memberType; }
            // The setter keeps memberTypeValue in step with the string, including when a JSON
            // reader assigns the property; writing memberTypeValue directly does not change
            // memberType.
            set
            {
                _memberType = value;
                memberTypeValue = MemberInfoModel.GetMemberType(memberType);
            }
        }

        /// <summary>
        /// 订单获取方式，8站内退订，9 boss退订
        /// </summary>
        public string serviceTag;
        /// <summary>
        /// 创建时间
        /// </summary>
        public long createTime;
        /// <summary>
        /// 截止时间
        /// </summary>
        public long endTime;

        /// <summary>
        /// Public and writable, so its value follows whichever of memberType or this field was
        /// assigned last.
        /// </summary>
        public MemberType memberTypeValue;
    }

    /// <summary>
    /// 退订返回信息
    /// </summary>
    [System.Serializable]
    public class UnsubscribeSmsInfoModel
    {
        /// <summary>
        /// 200成功，其余失败
        /// </summary>
        public int code;
        public string message;
    }

    /// <summary>
    /// 退订返回信息
    /// </summary>
    [System.Serializable]
    public class MemberUnsubscribeInfoModel
    {
        /// <summary>
        /// 200成功，其余失败
        /// </summary>
        public int code;
        public string message;
    }

    /// <summary>
    /// 会员信息
    /// </summary>
    public class MemberInfoModelData
    {
        /// <summary>
        /// The member record itself is reached as memberInfo.memberInfo, through the
        /// MemberInfoMemberInfos wrapper.
        /// </summary>
        public MemberInfoMemberInfos memberInfo;
    }

    /// <summary>
    /// 会员信息
    /// </summary>
    [System.Serializable]
    public class MemberInfoMemberInfos
    {
        public MemberInfoModel memberInfo;
    }

    /// <summary>
    /// 会员信息
    /// </summary>
    [System.Serializable]
    public class MemberInfoModel
    {
        public string type;
        /// <summary>
        /// 会员到期时间
        /// </summary>
        public string term;
        /// <summary>
        /// 会员权益
        /// </summary>
        public MemberInfoRightsModel rights;
        /// <summary>
        /// 是否是会员
        /// </summary>
        public string title;
        /// <summary>
        /// 会员组id
        /// </summary>
        public string memberGroup;
        /// <summary>
        /// 会员小图标组
        /// </summary>
        public string icons;
        /// <summary>
        /// 拓展字段
        /// </summary>
        public string extra;
        /// <summary>
        /// 图标组详情对象
        /// </summary>
        public IconsDetailModel iconsDetail;

        /// <summary>
        /// Converted from type on every read; nothing is stored.
        /// </summary>
        public MemberType memberType
        {
            get
            {
                return GetMemberType(type);
            }
        }

        /// <summary>
        /// Matches the exact lowercase strings; a null or differently-cased type falls to default
        /// and yields Unknow, since a switch on a null string matches no case label.
        /// </summary>
        public static MemberType GetMemberType(string type)
        {
            var memberType = MemberType.Unknow;
            switch (type)
            {
                case ("bigvr"):
                    memberType = MemberType.Member_VR;
                    break;
                case ("smallvr"):
                    memberType = MemberType.Member_5G;
                    break;
                case ("trialvr"):
                    memberType = MemberType.Member_VR_Trial;
                    break;
                case ("nonmember"):
                    memberType = MemberType.Member_Not;
                    break;
                case ("not_login"):
                    memberType = MemberType.Not_Login;
                    break;
                default:
                    memberType = MemberType.Unknow;
                    break;
            }
            return memberType;
        }
    }

    /// <summary>
    /// 会员图标组
    /// </summary>
    [System.Serializable]
    public class IconsDetailModel
    {
        public string personalCenterIcon;
        public string teamBorderIcon;
        public string badgeIcon;
        public string barrageIcon;
        public string smallIcon;
    }

    /// <summary>
    /// 权益
    /// </summary>
    [System.Serializable]
    public class MemberInfoRightsModel
    {

        /// <summary>
        /// 广告跳过标识
        /// </summary>
        public bool skipBeforeAd;
        /// <summary>
        /// 钻石身份
        /// </summary>
        public bool isDiamond;
        /// <summary>
        /// 会员标识
        /// </summary>
        public bool isVip;
    }

    public class UpdateUserInfoDataModel
    {
        public string code;
        public string message;
        /// <summary>
        /// Only 200 and 500 get their own results: "200" gives UpdateSuccess, "500" gives Checking
        /// and "404" gives Error. int.Parse throws on a null code or one that is not an integer, so
        /// code must hold a number before this is called.
        /// </summary>
        public UpdateUserResultType GetResultType()
        {
            var result = UpdateUserResultType.Error;
            var resultCode = int.Parse(code);
            if (resultCode == 200)
            {
                result = UpdateUserResultType.UpdateSuccess;
            }
            else if (resultCode == 500)
            {
                result = UpdateUserResultType.Checking;
            }
            return result;
        }
    }

    /// <summary>
    /// 用户详情信息
    /// </summary>
    [System.Serializable]
    public class UserInfoModel
    {
        /// <summary>
        /// 用户对象
        /// </summary>
        public UserInfoDetailModel data;
    }

    /// <summary>
    /// 用户详情, 提供用户昵称、ID、头像信息
    /// </summary>
    [System.Serializable]
    public class UserInfoDetailModel
    {
        /// <summary>
        /// 用户昵称
        /// </summary>
        public string sname { get; set; }
        /// <summary>
        /// 用户ID
        /// </summary>
        public string userId { get; set; }
        /// <summary>
        /// 用户头像
        /// </summary>
        public string picture { get; set; }


        public string sex { get; set; }
        public string mobile { get; set; }
        public string birth { get; set; }
        public string starSign { get; set; }
        public string education { get; set; }
        public string signStatus { get; set; }
        public string personalNotice { get; set; }
        public string sign { get; set; }
        public string jumpLink { get; set; }
        public string movieTag { get; set; }
        public string videoSetting { get; set; }
        public string ageAfter { get; set; }
        public string pictureTime { get; set; }
        public string provice { get; set; }
        /// <summary>
        /// provinceCode is a plain field while its neighbours are auto-properties; Newtonsoft reads
        /// and writes both kinds under their own names.
        /// </summary>
        public string provinceCode;
        public string snameTime { get; set; }
        public string videoTime { get; set; }
        public string relevanceProgram { get; set; }
        public string email { get; set; }
        public string height { get; set; }
        public string area { get; set; }
        public string profession { get; set; }
        public string registTime { get; set; }
        public string address { get; set; }
        public string jalreliapictures { get; set; }
        public string signTime { get; set; }
        public string album { get; set; }
        public string memberLevel { get; set; }
        public string accountType { get; set; }
        public string updateTime { get; set; }
        public string collection { get; set; }
        public string snameStatus { get; set; }
        public string footprint { get; set; }
        public string createTime { get; set; }
        public string hobbies { get; set; }
        public string pictureType { get; set; }
        /// <summary>
        /// age and userInfoId are ints, so a missing JSON value leaves them at 0 rather than null.
        /// </summary>
        public int age { get; set; }
        public string certificationTags { get; set; }
        public int userInfoId { get; set; }
        public string displayButton { get; set; }

    }


    /// <summary>
    /// Root of the navigation tree: each entry carries one bottom bar and a list of top bars, whose
    /// buttons each hold an action with a type and a parameter object.
    /// </summary>
    public class RaldavioNavigationModel
    {
        public List<NavigataionModel> list;
    }

    public class NavigataionModel
    {
        public string id;
        public string name;
        public BottomBarModel bottomBar;
        public List<TopBarModel> topBars;
    }

    public class BottomBarModel
    {
        public List<BottomBarButtonModel> buttons;
    }

    public class BottomBarButtonModel
    {
        public string displayText;
        public BottonBarActionModel action;
        public string lightDefaultImg;
        public string lightDefaultTextColor;
        public string darkClieckAnimation;
        public string darkOtherImageMode;
        public string topBarID;
        public string displayCondition;
    }

    public class BottonBarActionModel
    {
        public string type;
        /// <summary>
        /// params is a C# keyword, so the member is named Params and this attribute maps it to the
        /// lowercase JSON key.
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName ="params")]
        public BottonParamsModel Params;
    }

    public class BottonParamsModel
    {
        public string frameID;
        public string pageID;
        public string contentID;
        public string path;
        public string url;
        public string location;
    }

    public class TopBarModel
    {
        public string id;
        public string name;
        public List<TopBarButtonModel> buttons;
    }

    public class TopBarButtonModel
    {
        public string displayText;
        public string buttonType;
        public string lightIconImg;
        public string lightDefaultColor;
        public string darkIconImg;
        public TopBarButtonActionModel action;
    }


    public class TopBarButtonActionModel
    {
        public string type;
        /// <summary>
        /// With no attribute, Newtonsoft still binds a "params" key here when reading, because its
        /// name matching is case-insensitive by default, but writes the key as "Params".
        /// </summary>
        public TopBarActionParamsModel Params;
    }

    public class TopBarActionParamsModel
    {
        public string frameID;
        public string pageID;
        public string contentID;
        public string path;
        public string url;
        public string location;
    }
}
