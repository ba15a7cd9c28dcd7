/*
 * Defines the user-center page types and the event sent when one of their buttons is clicked, with
 * type JUMP_INNER_NEW_PAGE. Setting PageType on params runs resetPageIdAndPageName, which fills
 * pageId and pageName for that page, while location keeps its fixed default.
 */
namespace SolvaLin
{
    public enum UserCenterTargetPageType
    {
        PERSONAL_INFO = 1,
        WATCH_HISTORY = 2,
        MY_FAVORITE = 3,
        HELP_CENTER = 4,
        SETTING = 5,
        PURCHASE_RECORD = 6,
        /// <summary>
        /// These names are aliases that share the values of the members above, so Set equals
        /// SETTING and lands in the same switch case.
        /// </summary>
        UserInfo = PERSONAL_INFO,
        ViewingRecord = WATCH_HISTORY,
        Collection = MY_FAVORITE,
        HelpCenter = HELP_CENTER,
        Set = SETTING,
    }

    public sealed class UserCenterButtonClickEvent : AbstractStatisticEvent
    {
        public sealed class EventParams
        {
            /// <summary>
            /// Only this setter updates pageId and pageName; assigning the strings directly skips
            /// the mapping.
            /// </summary>
            public UserCenterTargetPageType PageType
            {
                get
                {
                    return pageType;
                }
                set
                {
                    pageType = value;
                    resetPageIdAndPageName();
                }
            }
            private UserCenterTargetPageType pageType;
            public string location = "9f15b50a0ffe4b4a95f13218f4866d69";
            public string pageId;
            public string pageName;

            private void resetPageIdAndPageName()
            {
                switch (this.pageType)
                {
                    case UserCenterTargetPageType.PERSONAL_INFO:
                        pageId = "8b9c9d9858224c4185b7e14aff8241d1";
                        pageName = "点击头像";
                        break;
                    case UserCenterTargetPageType.WATCH_HISTORY:
                        pageId = "dd4e5877ad644a9c93b372c1ec184765";
                        pageName = "观看记录";
                        break;
                    case UserCenterTargetPageType.MY_FAVORITE:
                        pageId = "870caa6835484bdebb9375a58d6b56d7";
                        pageName = "我的收藏";
                        break;
                    case UserCenterTargetPageType.HELP_CENTER:
                        pageId = "1320481089af417bb0b3ccd8af8ecb6f";
                        pageName = "帮助中心";
                        break;
                    case UserCenterTargetPageType.SETTING:
                        pageId = "dab07e234a6e422487391fc448e75c82";
                        pageName = "设置";
                        break;
                    // PURCHASE_RECORD has no case, so it keeps the previous pageId and pageName,
                    // both null if no page was set before.
                    default:
                        break;
                }
            }
        }
        public string type = "JUMP_INNER_NEW_PAGE";
        public EventParams @params;
    }
}
