/*
 * Shows one ComponentDataModel as a list cell. SetData stores the model, hides the image and color
 * mask, and after a 0.1 s delay requests the low-resolution thumbnail. When the texture arrives
 * and the cell still holds the same model, ShowUi fills in the image, name and detail. It then
 * starts a coroutine that tints the color mask and loads the corner mark from TipsTexture's
 * subscript dictionary, fetching that dictionary first if it is empty. Clicks on the image or play
 * button go through OnItemClick, which ignores drags and clicks made while the manager is still
 * moving. It then either reports the model or asks the manager to jump to this cell's page.
 */
using WelvoZa;
using IxvoRa.Class;
using LorroLin;
using SolvaLin;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ChanelWindow_DetailsItem : ItemBase<ComponentDataModel>, IDragHandler, IEndDragHandler
{
    [Tooltip("item图片")]
    public RawImage ItemRawImage;
    [Tooltip("颜色遮罩图")]
    public Image ColorMask;
    [Tooltip("播放按钮图标")]
    public GameObject PlayButton;
    [Tooltip("角标")]
    public RawImage CornerMark;
    [Tooltip("名字")]
    public Text NameText;
    [Tooltip("描述")]
    public Text DescriptionText;
    public static readonly string no_breaking_space = "\u00A0";


    private Button ItemButton;
    /// <summary>
    /// Set by the owning page; invoked only when a click lands on the page the manager reports as
    /// current.
    /// </summary>
    public Action<ComponentDataModel> ClickComponet;

    /// <summary>
    /// True between OnDrag and OnEndDrag, so a drag on the cell is not treated as a click.
    /// </summary>
    private bool isDrag;

    /// <summary>
    /// Listeners are added here and removed in OnDisable, so repeated enable/disable cycles do not
    /// stack duplicate OnItemClick handlers.
    /// </summary>
    private void OnEnable()
    {
        ItemButton = ItemRawImage.GetComponent<Button>();
        ItemButton.onClick.AddListener(OnItemClick);

        PlayButton.GetComponent<Button>().onClick.AddListener(OnItemClick);

        isDrag = false;
    }
    private void OnDisable()
    {
        ItemButton = ItemRawImage.GetComponent<Button>();
        ItemButton.onClick.RemoveListener(OnItemClick);
        
        PlayButton.GetComponent<Button>().onClick.RemoveListener(OnItemClick);
    }

    /// <summary>
    /// A null model returns early and leaves the previous Data in place. With an empty thumbnail
    /// URL, the image and mask stay hidden and the texts are not updated.
    /// </summary>
    public override void SetData(ComponentDataModel data)
    {
        isDrag = false;
        if (data == null)
        {
            return;
        }
        Data = data;

        ItemRawImage.enabled = false;
        ColorMask.enabled = false;

        string itempic = Data.pics.lowResolutionH;
        if (string.IsNullOrEmpty(itempic))
        {
            MGPLogger.LogInfo("无法获取到图片url: {0}", Data.name);
            return;
        }

        // Started through StaticCoroutine rather than this component's own StartCoroutine.
        StaticCoroutine.StartCoroutine(ReadySetTexture(itempic));
    }

    /// <summary>
    /// Clears the visible state field by field; each reference is null-checked, so a partly wired
    /// prefab does not throw.
    /// </summary>
    public void Reset()
    {
        if (ItemRawImage != null)
        {
            ItemRawImage.enabled = false;
        }
        if (ColorMask != null)
        {
            ColorMask.enabled = false;
        }
        if (NameText != null)
        {
            NameText.text = string.Empty;
        }
        if (DescriptionText != null)
        {
            DescriptionText.text = string.Empty;
        }
        if (CornerMark != null)
        {
            CornerMark.enabled = false;
        }
    }

    /// <summary>
    /// The model is captured before the delay. If SetData runs again before the texture callback,
    /// the reference check drops the stale texture, so a reused cell never shows the previous
    /// model's image.
    /// </summary>
    IEnumerator ReadySetTexture(string itemPic)
    {
        ComponentDataModel requestData = Data;
        yield return new WaitForSeconds(.1f);
        RequestCenter.GetTexture(itemPic, (texture) =>
        {
            if (!ReferenceEquals(requestData, Data))
            {
                return;
            }
            ShowUi(texture);
        });
    }
    /// <summary>
    /// Encoding happens outside the try, so only write failures are caught and logged.
    /// </summary>
    private void SaveNativeFile(string path, Texture2D texture)
    {
        byte[] bytes = texture.EncodeToPNG();
        try
        {
            MGPLogger.LogInfo("下载图片路径: " + path);
            File.WriteAllBytes(path, bytes);
        }
        catch (Exception ex)
        {
            MGPLogger.LogInfo(ex.ToString());
        }
    }
    /// <summary>
    /// The size taken from sizeDelta is only the initial texture size, because LoadImage resizes
    /// the texture to the decoded image. Any exception, including a missing file, yields null.
    /// </summary>
    public Texture2D GetNativeFile(string path)
    {
        try
        {
            string headUrl = path;
            byte[] bytes = ReadFile(headUrl);
            int width = (int)ItemRawImage.GetComponent<RectTransform>().sizeDelta.x;
            int height = (int)ItemRawImage.GetComponent<RectTransform>().sizeDelta.y;
            Texture2D headTexture = new Texture2D(width, height);
            headTexture.LoadImage(bytes);
            return headTexture;
        }
        catch (Exception)
        {

        }
        return null;
    }
    /// <summary>
    /// Reads the whole file into one array sized from the stream length.
    /// </summary>
    public byte[] ReadFile(string filePath)
    {
        FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
        fileStream.Seek(0, SeekOrigin.Begin);
        byte[] bytes = new byte[fileStream.Length];  //创建一个byte类型的数组来存储二进制文件内容
        fileStream.Read(bytes, 0, bytes.Length); //将fileStream io流中内容到写到bytes数组里面去
        fileStream.Close();
        return bytes;
    }
    /// <summary>
    /// Each UI reference is null-checked. The image and mask become visible only later, in
    /// SetColorMask, after its own 0.1 s delay.
    /// </summary>
    private void ShowUi(Texture2D texture)
    {
        if (ItemRawImage != null)
        {
            ItemRawImage.texture = texture;

            StaticCoroutine.StartCoroutine(SetColorMask(texture));
        }
        if (PlayButton != null)
        {
            PlayButton.SetActive(true);
        }
        if (NameText != null)
        {
            NameText.text = Data.name;
        }
        if (DescriptionText != null)
        {
            DescriptionText.text = Data.detail;
        }

        // An empty dictionary means the subscript data has not been loaded yet. The corner mark is
        // set in the callback instead, and the return keeps SetCornerMark from running twice.
        if (TipsTexture.subscriptsDic.Count == 0)
        {
            TipsTexture.Instance.ReadyGetSubscriptsData((getDic) =>
            {
                if (getDic)
                {
                    SetCornerMark();
                }
                else
                {
                    MGPLogger.LogInfo("无法获取到角标库: {0}", Data.name);
                }
            });
            return;
        }
        SetCornerMark();
    }

    /// <summary>
    /// A corner mark needs a non-empty tip code present in the dictionary. Its width is scaled to
    /// keep the texture's aspect ratio at the rect's existing height. For example, a 120×40 texture
    /// with a height of 60 gives a ratio of 3 and a width of 180.
    /// </summary>
    private void SetCornerMark()
    {
        if (Data.tip != null && Data.tip.code != null && !string.IsNullOrEmpty(Data.tip.code) && TipsTexture.subscriptsDic.ContainsKey(Data.tip.code))
        {

            RequestCenter.GetTexture(TipsTexture.subscriptsDic[Data.tip.code].setA_url, (tiptexture) =>
            {
                if (CornerMark != null)
                {
                    CornerMark.texture = tiptexture;
                    var cornerMarkRec = CornerMark.GetComponent<RectTransform>();
                    float AspectRatio = (float)tiptexture.width / tiptexture.height;
                    float height = cornerMarkRec.sizeDelta.y;
                    float width = height * AspectRatio;
                    CornerMark.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
                    CornerMark.enabled = true;
                }
            });
            return;
        }
        // Unknown or missing codes hide any mark left over from an earlier model.
        if (CornerMark != null)
        {
            CornerMark.enabled = false;
        }
        MGPLogger.LogInfo("角标找不到类型：{0}", Data.name);
    }

    /// <summary>
    /// Averages the RGB of every pixel in the middle column and makes that the opaque mask color.
    /// For example, width 200 samples column 100. GetPixel needs a readable texture; an unreadable
    /// one keeps the current mask color, but the mask and image are still enabled.
    /// </summary>
    private IEnumerator SetColorMask(Texture2D texture)
    {
        yield return new WaitForSeconds(0.1f);
        if (texture.isReadable)
        {
            float r = 0;
            float g = 0;
            float b = 0;
            int height = texture.height;
            int col = Mathf.RoundToInt(texture.width * 0.5f);

            for (int i = 0; i < height; i++)
            {
                r += texture.GetPixel(col, i).r;
                g += texture.GetPixel(col, i).g;
                b += texture.GetPixel(col, i).b;
            }

            Color col0 = new Color(r / height, g / height, b / height, 1f);
            if (ColorMask != null)
            {
                ColorMask.color = col0;
            }
        }
        if (ColorMask != null)
        {
            ColorMask.enabled = true;
        }
        if (ItemRawImage != null)
        {
            ItemRawImage.enabled = true;
        }
    }

    /// <summary>
    /// Drags and clicks made while the manager's MoveDone is false are ignored.
    /// </summary>
    private void OnItemClick()
    {
        if (isDrag)
        {
            return;
        }
        if (!Singleton<ChanelWindowBusinessManager>.Instance.MoveDone)
        {
            return;
        }

        // The page component is looked up two levels above this cell.
        var rootroot = transform.parent.parent;

        var detailPage = rootroot.GetComponent<ChanelWindow_DetailsPage>();
        // On the current page the click is reported through ClickComponet; on a neighbouring page
        // it only asks the manager to jump to that page.
        if (detailPage.CellNum == Singleton<ChanelWindowBusinessManager>.Instance.curPageNum)
        {
            ClickComponet?.Invoke(Data);
            return;
        }

        Singleton<ChanelWindowBusinessManager>.Instance.JumpToIndex?.Invoke(detailPage.CellNum);
    }

    public void OnDrag(PointerEventData eventData)
    {
        isDrag = true;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        isDrag = false;
    }
}
