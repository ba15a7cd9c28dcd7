/*
 * Holds a fixed table that maps a component type and style to a prefab name, a display count and a
 * window type, and answers lookups for CompBuilder. Entries are built once in the singleton's
 * constructor. GetCompConfig matches on all three keys and caches the last result, so repeated
 * requests for the same component skip the list scan. Two helpers classify the styles that carry a
 * background element and the types that count as data components.
 */
using System.Collections.Generic;
using IxvoRa.Class;
using WelvoZa;

public class CompConfigBean {
	public string compType;
	public string compStyle;
	//这里使用不带的后缀的prefab
	public string compPrefeb;
	/// <summary>
	/// Number of items the component shows. The nav bar entry uses -1, as its inline comment notes.
	/// </summary>
	public int displayCount;
    public WindowType windowType;

    public CompConfigBean(string compType, string compStyle, string compPrefeb, int displayCount = 0, WindowType windowType = WindowType.COMMON) {
        this.compPrefeb = compPrefeb;
        this.displayCount = displayCount;
        this.windowType = windowType;
        this.compType = compType;
        this.compStyle = compStyle;
    }
}

//组件都维护在这里
public class CompConfig : Singleton<CompConfig> {
    /// <summary>
    /// Server data must match these type and style strings exactly, case-sensitive, for a lookup to
    /// succeed.
    /// </summary>
    public const string TYPE_ONE_PLUS_FIVE = "ONE_PLUS_FIVE";
    public const string STYLE_ONE_PLUS_FIVE_01 = "ONE_PLUS_FIVE-01";

    public const string TYPE_ONE_PLUS_ONE = "ONE_PLUS_ONE";
    public const string STYLE_ONE_PLUS_ONE_01 = "ONE_PLUS_ONE-01";

    public const string TYPE_FOUR_PLUS_FOUR = "FOUR_PLUS_FOUR";
    public const string STYLE_FOUR_PLUS_FOUR_01 = "FOUR_PLUS_FOUR-01";

    /// <summary>
    /// DATA_ENTITY is one type whose entries differ only by style. For example, DATA_ENTITY with
    /// ONE_PLUS_TWO resolves to the "OnePlusTwo" prefab with a display count of 3.
    /// </summary>
    public const string TYPE_DATA_ENTITY = "DATA_ENTITY";
    public const string STYLE_ONE_PLUS_FIVE = "ONE_PLUS_FIVE";
    public const string STYLE_ONE_PLUS_ONE = "ONE_PLUS_ONE";
    public const string STYLE_ONE_PLUS_TWO = "ONE_PLUS_TWO";
    public const string STYLE_TWO_MULTI_FOUR = "TWO_MULTI_FOUR";
    public const string STYLE_TWO_MULTI_THREE = "TWO_MULTI_THREE";
    public const string STYLE_TWO_MULTI_TWO = "TWO_MULTI_TWO";
    public const string STYLE_THREE_COLUMNS = "THREE_COLUMNS";
    public const string STYLE_ONE_PLUS_FOUR = "ONE_PLUS_FOUR";
    public const string STYLE_ONE_PLUS_THREE = "ONE_PLUS_THREE";

    public const string TYPE_LABEL = "LABEL";
    public const string STYLE_LABEL_09 = "LABEL-09";
    public const string STYLE_LABEL_01 = "LABEL-01";
    public const string STYLE_LABEL_02 = "LABEL-02";

    public const string TOP_IMG_BOTTOM_TXT = "TOP_IMG_BOTTOM_TXT";
    public const string TOP_IMG_BOTTOM_TXT_02 = "TOP_IMG_BOTTOM_TXT-02";

    public const string NAV_BAR = "NAV_BAR";
    public const string NAV_BAR_15 = "NAV_BAR-15";

    public const string TVSTATION = "TV_STATION";
    public const string TYPE_BIG_PLAY_IMG = "BIG_PLAY_IMG";
    public const string STYLE_BIG_PLAY_IMG_16 = "BIG_PLAY_IMG-16";

    /// <summary>
    /// Last result of GetCompConfig, or null after a search that found nothing.
    /// </summary>
    private CompConfigBean _LastCompConfig;
    private List<CompConfigBean> compConfig = new List<CompConfigBean>();

    /// <summary>
    /// One prefab can back several entries: "OnePlusFive" serves both the ONE_PLUS_FIVE type and
    /// the DATA_ENTITY ONE_PLUS_FIVE style. Every entry here is registered under WindowType.COMMON,
    /// so a lookup with any other window type returns null.
    /// </summary>
    public CompConfig() {
        compConfig.Clear();

        //切换通用组件需要修改WindowType
        compConfig.Add(new CompConfigBean(TYPE_ONE_PLUS_FIVE, STYLE_ONE_PLUS_FIVE_01, "OnePlusFive", 6,
            WindowType.COMMON));
        compConfig.Add(new CompConfigBean(TYPE_ONE_PLUS_ONE, STYLE_ONE_PLUS_ONE_01, "OnePlusOne", 2, WindowType.COMMON));
        compConfig.Add(new CompConfigBean(TYPE_FOUR_PLUS_FOUR, STYLE_FOUR_PLUS_FOUR_01, "TwoMultiFourV", 8,
            WindowType.COMMON));
        compConfig.Add(new CompConfigBean(TYPE_DATA_ENTITY, STYLE_ONE_PLUS_FIVE, "OnePlusFive", 6, WindowType.COMMON));
        compConfig.Add(new CompConfigBean(TYPE_DATA_ENTITY, STYLE_ONE_PLUS_ONE, "OnePlusOne", 2, WindowType.COMMON));
        compConfig.Add(new CompConfigBean(TYPE_DATA_ENTITY, STYLE_ONE_PLUS_TWO, "OnePlusTwo", 3, WindowType.COMMON));
        compConfig.Add(new CompConfigBean(TYPE_DATA_ENTITY, STYLE_TWO_MULTI_FOUR, "TwoMultiFourV", 8,
            WindowType.COMMON));
        compConfig.Add(new CompConfigBean(TYPE_DATA_ENTITY, STYLE_TWO_MULTI_THREE, "TwoMultiThreeH", 6,
            WindowType.COMMON));
        compConfig.Add(new CompConfigBean(TYPE_DATA_ENTITY, STYLE_TWO_MULTI_TWO, "TwoMultiTwoH", 4, WindowType.COMMON));
        compConfig.Add(new CompConfigBean(TYPE_DATA_ENTITY, STYLE_THREE_COLUMNS, "OneMultiThreeV", 3,
            WindowType.COMMON));
        compConfig.Add(new CompConfigBean(TYPE_DATA_ENTITY, STYLE_ONE_PLUS_FOUR, "OneBgPlusFourV", 4,
            WindowType.COMMON));
        compConfig.Add(new CompConfigBean(TYPE_DATA_ENTITY, STYLE_ONE_PLUS_THREE, "OneBgPlusThreeH", 3,
            WindowType.COMMON));

        compConfig.Add(new CompConfigBean(NAV_BAR, NAV_BAR_15, "NavBar15", -1, WindowType.COMMON)); // -1直接显示item个数，不分页
        compConfig.Add(new CompConfigBean(TYPE_LABEL, STYLE_LABEL_09, "Label09", 1, WindowType.COMMON));
        compConfig.Add(new CompConfigBean(TYPE_LABEL, STYLE_LABEL_01, "LabelTitle1", 1, WindowType.COMMON));
        compConfig.Add(new CompConfigBean(TYPE_LABEL, STYLE_LABEL_02, "LabelTitle2", 1, WindowType.COMMON));
        // This entry's style is written as a literal rather than a constant.
        compConfig.Add(new CompConfigBean(TVSTATION, "TV_STATION-05", "TVStation05", 1, WindowType.COMMON));
        compConfig.Add(new CompConfigBean(TYPE_BIG_PLAY_IMG, STYLE_BIG_PLAY_IMG_16, "BIG_PLAY_IMG_16", 1, WindowType.COMMON));
    }

    /// <summary>
    /// Returns null when either key is null or empty. A call matching the cached entry returns it
    /// without searching. Otherwise List.Find returns the first matching entry or null, and that
    /// result replaces the cache.
    /// </summary>
    public CompConfigBean GetCompConfig(string compType, string compStyle, WindowType windowType = WindowType.COMMON) {
        if (string.IsNullOrEmpty(compType) || string.IsNullOrEmpty(compStyle)) {
            return null;
        }

        if (IsSameCompConfig(_LastCompConfig, compType, compStyle, windowType)) {
            return _LastCompConfig;
        }

        _LastCompConfig = compConfig.Find((CompConfigBean config) => IsSameCompConfig(config, compType, compStyle, windowType));
        return _LastCompConfig;
    }

    private bool IsSameCompConfig(CompConfigBean config, string compType, string compStyle, WindowType windowTyp) {
        // All three keys must match. A null config never matches, which lets the cache check run
        // before any lookup has filled the cache.
        return config != null && compType == config.compType && compStyle == config.compStyle && windowTyp == config.windowType;
    }

    /// <summary>
    /// True only for STYLE_ONE_PLUS_FOUR and STYLE_ONE_PLUS_THREE; any other style, including null,
    /// gives false.
    /// </summary>
    public bool HasBackground(string compStyle) {
        bool hasBgComp = false;
        switch (compStyle) {
            case STYLE_ONE_PLUS_FOUR:
            case STYLE_ONE_PLUS_THREE:
                hasBgComp = true;
                break;
        }

        return hasBgComp;
    }
    

    /// <summary>
    /// True for the DATA_ENTITY, ONE_PLUS_FIVE, ONE_PLUS_ONE, FOUR_PLUS_FOUR and BIG_PLAY_IMG
    /// types. LABEL, NAV_BAR, TV_STATION and unknown or null types give false.
    /// </summary>
    public static bool IsDataComp(string compType) {
        bool isDataComp = false;
        switch (compType) {
            case TYPE_DATA_ENTITY:
                isDataComp = true;
                break;
            case TYPE_ONE_PLUS_FIVE:
                isDataComp = true;
                break;
            case TYPE_ONE_PLUS_ONE:
                isDataComp = true;
                break;
            case TYPE_FOUR_PLUS_FOUR:
                isDataComp = true;
                break;
            case TYPE_BIG_PLAY_IMG:
                isDataComp = true;
                break;
        }

        return isDataComp;
    }
}
