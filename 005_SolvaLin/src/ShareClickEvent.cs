/*
 * Share submission event, type USER_INTERACTION_SHARE_SUBMIT, whose params take the path string
 * from a SharePathEnum. Assigning the enum property runs resetPath, which writes the member's name
 * into path.
 */
namespace SolvaLin
{
    public sealed class ShareClickEvent : AbstractStatisticEvent
    {
        public sealed class EventParams
        {
            public string programId;
            /// <summary>
            /// Assigning through this property is the only thing that updates path; setting path
            /// directly can leave it out of step with the enum.
            /// </summary>
            public SharePathEnum SharePathEnum
            {
                get
                {
                    return sharePathEnum;
                }
                set
                {
                    sharePathEnum = value;
                    resetPath();
                }
            }
            private SharePathEnum sharePathEnum;
            public string path;
            public string channelName;
            public string url;

            private void resetPath()
            {
                switch (sharePathEnum)
                {
                    case SharePathEnum.MOMENTS:
                        this.path = "MOMENTS";
                        break;
                    case SharePathEnum.WECHAT_FRIEND:
                        this.path = "WECHAT_FRIEND";
                        break;
                    case SharePathEnum.QQ:
                        this.path = "QQ";
                        break;
                    case SharePathEnum.QZONE:
                        this.path = "QZONE";
                        break;
                    case SharePathEnum.SINA_WEIBO:
                        this.path = "SINA_WEIBO";
                        break;
                    case SharePathEnum.COPY_URL:
                        this.path = "COPY_URL";
                        break;
                    // TO_DESKTOP has no case, so it keeps whatever path held before, which is null
                    // on a fresh object; setting QQ and then TO_DESKTOP leaves path as QQ.
                    default:
                        break;
                }
            }
        }

        public string type = "USER_INTERACTION_SHARE_SUBMIT";
        public EventParams @params;



    }
}
