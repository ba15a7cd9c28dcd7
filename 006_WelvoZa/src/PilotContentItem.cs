/*
 * Shows one pilot-page content cell in an EnhancedScroller: its name, its cover image and a play
 * button. Covers are shared through PilotPageController.PilotPageTextures, keyed by the item's
 * highResolutionV34 URL, so a texture already loaded by any cell is reused at once. Otherwise a
 * RequestCenter download fills the cell and the cache. Pressing play opens the video window with a
 * callback that records the item as the video source.
 */
using EnhancedUI.EnhancedScroller;
using IxvoRa.Class;
using WelvoZa;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LorroLin;

public class PilotContentItem : EnhancedScrollerCellView
{
    public Text NameText;

    private ComponentDataModel _component;

    public RawImage image;
    public RawImage idleImage;

    public Button PlayButton;

    private IEnumerator _imageGetIEnumerator;

    public PositionGyroController controller;

    private void Awake()
    {
        if (MGVRRouter.HasNotchInScreen())
        {
            // Pushes the name below a screen notch; with a notch height of 80 the y position
            // becomes -112.
            NameText.rectTransform.anchoredPosition = new Vector2(32, -(32 + MGVRRouter.NotchHeight()));
        }
    }

    public void SetData(ComponentDataModel component)
    {
        _component = component;
        // The placeholder stays visible until a texture is assigned.
        idleImage.gameObject.SetActive(true);
        if (_component != null)
        {
            NameText.text = _component.name;
            if (PilotPageController.PilotPageTextures.ContainsKey(component.pics.highResolutionV34))
            {
                idleImage.gameObject.SetActive(false);
                image.texture = PilotPageController.PilotPageTextures[component.pics.highResolutionV34];
            }
            else
            {
                // The enumerator is kept so ResetIetm can stop the request when the cell is
                // recycled.
                _imageGetIEnumerator = this.GetTexture(_component.pics.highResolutionV34);
            }

            // Cells are reused, so old listeners are removed to keep one PlayVideo per click.
            PlayButton.onClick.RemoveAllListeners();
            PlayButton.onClick.AddListener(PlayVideo);
        }
    }

    private IEnumerator GetTexture(string path)
    {
        return RequestCenter.GetTexture(path,
            (texture) =>
            {
                // Another cell may have cached this path while the request ran; the cached texture
                // is used and the new one is not added.
                if (PilotPageController.PilotPageTextures.ContainsKey(path))
                {
                    image.texture = PilotPageController.PilotPageTextures[path];
                    idleImage.gameObject.SetActive(false);
                    return;
                }

                texture.wrapMode = TextureWrapMode.Clamp;
                image.texture = texture;
                idleImage.gameObject.SetActive(false);
                PilotPageController.PilotPageTextures.Add(path, texture);
            },
            (error) =>
            {
                MGPLogger.LogError(error);
            }, true);
    }

    public void ResetIetm()
    {
        NameText.text = string.Empty;
        if (_imageGetIEnumerator != null)
        {
            StaticCoroutine.StopCoroutine(_imageGetIEnumerator);
        }
        idleImage.gameObject.SetActive(true);
    }

    private void PlayVideo()
    {
        System.Action loaded_Callback = () =>
            {
                // Runs after the video window loads, saving this item's IDs and name with Splash
                // as the play source.
                VideoSourceAdapter.Create()
                    .SetContId(_component.pID)
                    .SetName(_component.name)
                    .SetAssetId(_component.assetID)
                    .SetSourceEnum(PlaySourceEnum.Splash)
                    .Save();
                MGPLogger.LogInfo("先导页切换影院场景成功");
            };

        Bundle bundle = new Bundle();
        bundle.Put<System.Action>("Loaded_Callback", loaded_Callback);

        Singleton<WindowManager>.Instance.ShowPage(PageID.VideoPlayWindow, bundle,
                new FadeInAnim(), new FadeOutAnim());
    }
}
