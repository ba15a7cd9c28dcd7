/*
 * Lets the user choose one of four fixed screen scales. Init assigns the scales to the first four
 * items, selects the one equal to the saved Helper.CardboardTVSize and wires each button. A click
 * moves the selection, applies the size to the player and saves it back. Release removes the
 * button listeners.
 */
using LorroLin;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CardboardScreenSetMenu : BaseMenu
{
    public List<ScreenSetItem> screenSetItems;

    public ScreenSetItem currentItem;

    public override void Init()
    {
        // Init needs at least four items in screenSetItems; any item beyond the fourth keeps its
        // own Value.
        screenSetItems[0].Value = new Vector3(1.8f, 1.8f, 1f);
        screenSetItems[1].Value = new Vector3(1.4f, 1.4f, 1f);
        screenSetItems[2].Value = new Vector3(1f, 1f, 1f);
        screenSetItems[3].Value = new Vector3(0.8f, 0.8f, 1f);
        int count = screenSetItems.Count;
        for (int i = 0; i < count; i++)
        {
            var item = screenSetItems[i];
            // Unity's Vector3 == compares approximately, so a saved size still matches its item
            // despite float rounding.
            if (item.Value == Helper.CardboardTVSize)
            {
                currentItem = item;
                currentItem.SetSelectState(true);
            }
            else
            {
                item.SetSelectState(false);
            }
            item.button.onClick.AddListener(()=> {

                OnScreenSetButtonClick(item);
                
            });
        }

    }
    public override void Release()
    {
        int count = screenSetItems.Count;
        for (int i = 0; i < count; i++)
        {
            screenSetItems[i].button.onClick.RemoveAllListeners();
        }
    }
    private void OnScreenSetButtonClick(ScreenSetItem item)
    {
        currentItem?.SetSelectState(false);
        currentItem = item;
        currentItem.SetSelectState(true);

        MediaPlayerManager.Instance.SetTvSize(item.Value);
        Helper.CardboardTVSize = item.Value;
    }
}
