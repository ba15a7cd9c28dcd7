/*
 * Binds one data model to a sub-item view, covering score, picture, corner tip image and name,
 * then reports the measured name height through textheight and isSetTextHight, which StylesItem
 * waits on. SetData first calls OnTextWidthCompStyle, which sets the picture URL, name box size,
 * background offsets and multi-line flag for the component style. The picture and tip downloads
 * finish later through callbacks. Clicking the play button or the name routes the item through
 * RouteAction, but not while the scroller is moving.
 */
using EnhancedUI.EnhancedScroller;
using LorroLin;
using WelvoZa;
using IxvoRa.Class;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;

public class StylesSubItem : EnhancedScrollerCellView
{
    public RectTransform bg;
    public RawImage ItemRawImage;
    public RawImage TipImage;
    public Text Score;
    public Text JiShu;
    public Text videoName;
    public Button PlayBtn;

    private ComponentDataModel currentData;
    /// <summary>
    /// Picture URL picked per style from either the horizontal or the vertical low-resolution
    /// field.
    /// </summary>
    private string highResolution;
    private Vector2 sizevideoName;
    /// <summary>
    /// x is the bottom offset for bg when the callback reports true, y when it reports false. Only
    /// three style branches set it, so other styles keep the last value.
    /// </summary>
    private Vector2 sizebg;
    [HideInInspector]
    public int textheight;
    public bool isSetTextHight;
    EnhancedScroller scroller;
    bool isMultiLines;

    private void Start()
    {

    }

    private void Update()
    {

    }

    public void SetData(ComponentDataModel data, CompConfigBean configBean, EnhancedScroller _scroller)
    {
        if (data == null)
        {
            return;
        }
        // Binding the same assetID again is skipped, so the existing texture and measurements stay
        // as they are.
        if (currentData != null && data.assetID == currentData.assetID)
        {
            return;
        }
        scroller = _scroller;
        currentData = data;

        if (ItemRawImage != null)
        {
            // The image stays hidden until the new texture arrives.
            ItemRawImage.gameObject.SetActive(false);
        }

        if (Score != null && !string.IsNullOrEmpty(data.score))
        {
            Score.gameObject.SetActive(true);
            Score.text = currentData.score + "分";
        }
        else
        {
            Score.gameObject.SetActive(false);
        }

        if (JiShu != null)
        {
            JiShu.gameObject.SetActive(false);
        }

        // This must run before the texture request because it sets highResolution.
        OnTextWidthCompStyle(currentData, configBean);

        if (currentData.pics != null && !string.IsNullOrEmpty(highResolution))
        {
            // The captured model lets the callback drop a texture that arrives after the cell was
            // bound to another item.
            ComponentDataModel requestedData = currentData;
            RequestCenter.GetTexture(highResolution, (texture) =>
            {
                if (ItemRawImage != null && requestedData == currentData)
                {
                    ItemRawImage.gameObject.SetActive(true);
                    ItemRawImage.texture = texture;
                    Helper.SetImageUV(texture, ItemRawImage);
                }
            });
        }

        // An empty tip dictionary is loaded first, and the tip is set only if that load succeeds.
        if (TipsTexture.subscriptsDic.Count == 0)
        {
            SingletonSuperMono<TipsTexture>.Instance.ReadyGetSubscriptsData((getDic) =>
            {
                if (getDic)
                {
                    SetTipImage();
                }
                else
                {
                    MGPLogger.LogInfo("无法获取到角标库: {0}", currentData.name);
                }
            });
        }
        else
        {
            SetTipImage();
        }

        string txt = currentData.name;
        if (!string.IsNullOrEmpty(txt))
        {
            // The measured path is used when there is no visible score or the style allows
            // multiple lines.
            if (!Score.gameObject.activeSelf || isMultiLines)
            {
                videoName.text = txt;
                StaticCoroutine.StartCoroutine(
                    UnityTextHelper.SetTextHeightControl(videoName, txt, 60, sizevideoName,
                    (line) =>
                    {
                        // A true result sets bg's bottom to sizebg.x and textheight to 0; false
                        // uses sizebg.y and 42.
                        if (line)
                        {
                            if (bg != null)
                            {
                                bg.offsetMin = new Vector2(bg.offsetMin.x, sizebg.x);
                            }
                            textheight = 0;
                        }
                        else
                        {
                            if (bg != null)
                            {
                                bg.offsetMin = new Vector2(bg.offsetMin.x, sizebg.y);
                            }
                            textheight = 42;
                        }
                        isSetTextHight = true;
                    })
                );
            }
            else
            {
                // This path gives the name a single ellipsized line in a fixed 638x43 box.
                // isSetTextHight is set here only when a ContentSizeFitter exists.
                ContentSizeFitter fitter = videoName.GetComponent<ContentSizeFitter>();
                if (fitter != null)
                {
                    fitter.SetLayoutHorizontal();
                    LayoutRebuilder.ForceRebuildLayoutImmediate(videoName.rectTransform);
                    if (fitter.verticalFit == ContentSizeFitter.FitMode.PreferredSize)
                    {
                        videoName.GetComponent<ContentSizeFitter>().enabled = false;
                    }
                    UnityTextHelper.SetTextWithEllipsis(videoName, txt);
                    videoName.rectTransform.sizeDelta = new Vector2(638, 43);
                    isSetTextHight = true;
                }
            }
        }

        // Removing the listener before adding it leaves exactly one listener after repeated
        // binding.
        PlayBtn.onClick.RemoveListener(OnStylesSubItemClick);
        PlayBtn.onClick.AddListener(OnStylesSubItemClick);
        if (videoName.GetComponent<Button>() != null)
        {
            videoName.GetComponent<Button>().onClick.RemoveListener(OnStylesSubItemClick);
            videoName.GetComponent<Button>().onClick.AddListener(OnStylesSubItemClick);
        }
    }

    private void OnStylesSubItemClick()
    {
        if (currentData != null && !scroller.IsScrolling)
        {
            if (currentData.action != null)
            {
                // A JSON round trip copies the fields whose names match into a ContentData for the
                // jump.
                ContentData contentData = JsonConvert.DeserializeObject<ContentData>(
                        JsonConvert.SerializeObject(currentData));
                    Singleton<RouteAction>.Instance.Jump(contentData);
            }
        }
    }

    /// <summary>
    /// Horizontal pictures go with ONE_PLUS_FIVE, ONE_PLUS_THREE, TWO_MULTI_TWO and
    /// TWO_MULTI_THREE; vertical pictures go with ONE_PLUS_FOUR, TWO_MULTI_FOUR and unknown styles.
    /// </summary>
    void OnTextWidthCompStyle(ComponentDataModel data, CompConfigBean configBean)
    {
        switch (configBean.compStyle)
        {
            case "ONE_PLUS_FIVE":
                highResolution = data.pics?.lowResolutionH;
                sizevideoName = new Vector2(386, 84);
                isMultiLines = true;
                break;
            case "ONE_PLUS_FOUR":
                highResolution = data.pics?.lowResolutionV;
                sizevideoName = new Vector2(295, 84);
                sizebg = new Vector2(-145, -103);
                isMultiLines = true;
                break;
            case "ONE_PLUS_THREE":
                highResolution = data.pics?.lowResolutionH;
                sizevideoName = new Vector2(638, 84);
                isMultiLines = false;
                break;
            case "TWO_MULTI_TWO":
                highResolution = data.pics?.lowResolutionH;
                sizevideoName = new Vector2(638, 84);
                isMultiLines = false;
                break;
            case "TWO_MULTI_THREE":
                highResolution = data.pics?.lowResolutionH;
                sizevideoName = new Vector2(295, 84);
                isMultiLines = true;
                break;
            case "TWO_MULTI_FOUR":
                highResolution = data.pics?.lowResolutionV;
                sizevideoName = new Vector2(295, 84);
                sizebg = new Vector2(-140, -98);
                isMultiLines = true;
                break;
            default:
                highResolution = data.pics?.lowResolutionV;
                sizevideoName = new Vector2(295, 84);
                sizebg = new Vector2(-140, -98);
                isMultiLines = true;
                break;
        }
    }

    void SetTipImage()
    {
        // A tip shows only when its code is non-empty and present in the shared dictionary.
        // Otherwise the tip image is hidden and the case is logged.
        if (currentData.tip != null && currentData.tip.code != null && !string.IsNullOrEmpty(currentData.tip.code) && TipsTexture.subscriptsDic.ContainsKey(currentData.tip.code))
        {
            RequestCenter.GetTexture(TipsTexture.subscriptsDic[currentData.tip.code].setA_url, (texture) =>
            {
                if (TipImage != null)
                {
                    TipImage.texture = texture;
                    var rt = TipImage.GetComponent<RectTransform>();
                    // The width keeps the texture's aspect ratio at the current height. For
                    // example, a 64x32 texture at height 30 becomes 60 wide.
                    var width = (float)texture.width / (float)texture.height;
                    var height = rt.sizeDelta.y;
                    var value = height * width;
                    TipImage.GetComponent<RectTransform>().sizeDelta = new Vector2(value, height);
                    TipImage.gameObject.SetActive(true);
                }

            });
        }
        else
        {
            if (TipImage != null)
            {
                TipImage.gameObject.SetActive(false);
            }
            MGPLogger.LogInfo("角标找不到类型：{0}", currentData.name);
        }
    }

    /// <summary>
    /// Replaces only the anchored y, keeping x and z.
    /// </summary>
    public void SetColumnOffset(float offset)
    {
        RectTransform rt = GetComponent<RectTransform>();
        var pos = rt.anchoredPosition3D;
        var newpos = new Vector3(pos.x, offset, pos.z);
        rt.anchoredPosition3D = newpos;
    }
}
