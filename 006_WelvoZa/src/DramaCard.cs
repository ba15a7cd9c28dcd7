/*
 * An episode button in the drama series menu. SetData numbers it from 1 and matches that number
 * against the playing index to select and bold the playing card, which also registers itself as
 * the menu's current card.
 */
using WelvoZa;
using System;
using UnityEngine;
using UnityEngine.UI;

public class DramaCard : BaseSelect
{

    public Text Name;
    public Image Playing;
    public Image Bg;
    public Button button;
    public int dramaNumber;
    public Sprite PlayingSprite;
    public Sprite DisPlayingSprite;
    public Color PlayingColor;
    public Color DisPlayingColor;

    protected override void Select()
    {
        this.Name.color = PlayingColor;
        this.Bg.sprite = PlayingSprite;
        Playing.gameObject.SetActive(true);
    }
    protected override void UnSelect()
    {
        this.Name.color = DisPlayingColor;
        this.Bg.sprite = DisPlayingSprite;
        Playing.gameObject.SetActive(false);
    }

    public void SetData(DramaSeriesMenu dramaSeries, int number, Action<DramaCard> onClick)
    {
        // The index passed in counts from 0, so index 0 shows "1" and matches a playing index of
        // 1.
        dramaNumber = number + 1;
        Name.text = dramaNumber.ToString();
        if (dramaSeries.videoContent.VideoContontPlayingData.index == dramaNumber)
        {
            dramaSeries.CurentDramaCard = this;
            this.ChangeSelectState(true);
            Name.fontStyle = FontStyle.Bold;
        }
        else
        {
            this.ChangeSelectState(false);
            Name.fontStyle = FontStyle.Normal;
        }
        // Old listeners are removed first, so a card given new data still fires only one click
        // handler.
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(() =>
        {
            onClick?.Invoke(this);
        });
    }

    public void Reset()
    {

    }
}
