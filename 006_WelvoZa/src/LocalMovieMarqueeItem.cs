/*
 * One video tile that shows the display name. Its play and delete buttons report its LocalVideo
 * through callbacks set by the cell, and a toggle shows a selection marker.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LocalMovieMarqueeItem : ItemBase<LocalVideo>
{
    public Text videoName;
    public Toggle Toggle;
    public GameObject SelectedItem;
    public Button PlayBtn;
    public Button DeleteBtn;

    private Action<LocalVideo> onPlayVideoClick;
    private Action<LocalVideo> onDeleteVideoClick;

    private void Start()
    {
        // The toggle joins the nearest parent ToggleGroup, so at most one tile in that group shows
        // SelectedItem at a time.
        Toggle.onValueChanged.AddListener((b) =>
        {
            SelectedItem.SetActive(b);
        });
        Toggle.isOn = false;
        Toggle.group = this.GetComponentInParent<ToggleGroup>();
    }

    public override void SetData(LocalVideo data)
    {
        Data = data;
        // A null record hides the tile and skips wiring the buttons.
        if (Data == null)
        {
            gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(true);
        PlayBtn.onClick.AddListener(PlayVideoClick);
        DeleteBtn.onClick.AddListener(DeleteVideoClick);
        videoName.text = Data.displayName;
    }

    public void SetOnItemClick(Action<LocalVideo> action)
    {
        onPlayVideoClick = action;
    }

    private void PlayVideoClick()
    {
        if (onPlayVideoClick != null)
        {
            onPlayVideoClick(Data);
        }
    }

    public void SetDeleteVideoClick(Action<LocalVideo> action)
    {
        onDeleteVideoClick = action;
    }

    private void DeleteVideoClick()
    {
        if (onDeleteVideoClick != null)
        {
            onDeleteVideoClick(Data);
        }
    }
}
