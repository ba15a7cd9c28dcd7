/*
 * Fills one hot-search row from a NoticesModel. It loads the icon asynchronously, or hides the
 * icon image when none is given. It also picks a rank sprite by index and shortens long titles.
 * Clicking the row hands the full title to the search manager as a new search.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using WelvoZa;

public class SearchHotItemCB : MonoBehaviour
{
    public Image RankNumTex;
    public Text HotSearchName;
    public Image HotSearchIcon;

    public RawImage RankImage;

    public Button HotSearchBtn;

    private SearchWindowManagerCB _searchManager;
    public List<Sprite> RankNumSprite;

    private string HotSearchStr;

    private HotwordDetailModel hotword;

    public void SetSearchItem(NoticesModel hotWord, SearchWindowManagerCB searchmanager, int RankIndex)
    {
        _searchManager = searchmanager;

        if (!string.IsNullOrEmpty(hotWord.icon))
        {
            RequestCenter.GetTexture(hotWord.icon, texture =>
            {
                RankImage.texture = texture;
            }, error =>
            {
                UnityEngine.Debug.Log("zz hotword icon get wrong");
            }, true);

        }
        else
        {
            RankImage.gameObject.SetActive(false);
        }

        HotSearchStr = hotWord.title;
        // RankIndex is used directly as a list index, so it must be below RankNumSprite's count;
        // SearchInputPanel passes 0 for the first row.
        RankNumTex.sprite = RankNumSprite[RankIndex];

        // Titles over 15 characters become their first 13 plus "...", so a 20-character title
        // shows as 16 characters.
        if (HotSearchStr.Length > 15)
        {
            HotSearchName.text = HotSearchStr.Substring(0, 13) + "...";
        }
        else
        {
            HotSearchName.text = HotSearchStr;
        }

        HotSearchBtn.onClick.AddListener(HotSearchClick);
    }

    private void HotSearchClick()
    {
        UnityEngine.Debug.Log("zz Hot search click:" + HotSearchStr);
        _searchManager.OnSearchWord(HotSearchStr, false);
    }

    /// <summary>
    /// 设置搜索热度Tex
    /// </summary>
    private void SetRankIndexTex(int index)
    {
        // Takes a 1-based rank, unlike the 0-based index used in SetSearchItem.
        int rankindex = index - 1;
        RankNumTex.sprite = RankNumSprite[rankindex];
    }

}
