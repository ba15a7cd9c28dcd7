/*
 * A single search result cell: SetData fills the title and requests a thumbnail, CloseItem clears
 * it back to the placeholder, and a click opens the video play page. The title text doubles as the
 * "already filled" flag, so SetData and CloseItem must alternate for an item to take new data.
 */
using UnityEngine;
using IxvoRa.Class;
using System;
using UnityEngine.UI;
using WelvoZa;
using LorroLin;

public class SearchResultItemCB : MonoBehaviour
{
	PortalContentInfoModel portalContentInfo;
	public Texture PlaceholderFigure;
	public Text TitilText;
	public RawImage rawImage;
	public Button SearchResultButton;
	void OnEnable()
	{
		SearchResultButton.onClick.AddListener(OnClick);
	}

	public void SetData(PortalContentInfoModel mportalContentInfo)
	{
		// A non-empty title means this item already holds a result, so the call is ignored until
		// CloseItem empties the title again.
		if (TitilText.text != "")
		{
			return;
		}
		this.gameObject.SetActive(true);
		portalContentInfo = mportalContentInfo;
		TitilText.text = portalContentInfo.shortMediaAsset.name;
		GetTexture(mportalContentInfo.shortMediaAsset.pics.lowResolutionH);
	}

	private void GetTexture(string path)
	{
		if (path == null || path == "")
		{
			Debug.Log("zz search item texture path =null/empty");
			return;
		}
		RequestCenter.GetTexture(path, (texture) =>
		{
			// The texture arrives asynchronously and the item may have been destroyed in the
			// meantime.
			if (rawImage == null) return;
			rawImage.texture = texture;
		}, (error) =>
		{
		});
	}
	public void CloseItem()
	{
		// Emptying the title is what lets the next SetData call through.
		TitilText.text = "";
		rawImage.texture = PlaceholderFigure;
		Resources.UnloadUnusedAssets();
	}

	public void ResetItem()
	{
		this.CloseItem();
	}

	void OnDisable()
	{
		SearchResultButton.onClick.RemoveListener(OnClick);
		StopAllCoroutines();
	}
	void OnClick()
	{
		// This action runs only after the video page reports it has loaded, and it reads
		// portalContentInfo at that moment rather than at click time.
		Action load = () =>
		{
			VideoSourceAdapter.Create().SetContId(portalContentInfo.shortMediaAsset.action.@params.contentID).SetName(portalContentInfo.shortMediaAsset.name).SetAssetId(portalContentInfo.shortMediaAsset.assetID).Save();
			MGPLogger.LogInfo("搜索结果页面切换主页场景成功");
		};
		Bundle bundle = new Bundle();
		// The key must match the name the video play page reads the callback under.
		bundle.Put<Action>("Loaded_Callback", load);
		Singleton<WindowManager>.Instance.ShowPage(PageID.VideoPlayWindow, bundle, new FadeInAnim(), new FadeOutAnim());
	}
}
