/*
 * One app tile. SetData shows the name and icon, or hides the tile when given null, and SetState
 * shows or hides its delete button. Pointer events enlarge the tile on hover and report clicks.
 * Releasing the pointer reports (Data, false), which means launch; the delete button reports
 * (Data, true).
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LocalAppMarqueeItem : ItemBase<LocalApp>, IPointerDownHandler, IPointerEnterHandler,IPointerExitHandler,IPointerUpHandler
{
    
    public RawImage icon;
    public Text appName;
    public Button deleteBtn;
    /// <summary>
    /// isEnter and isExit work as a pair so each hover enlarges the tile once and each exit shrinks
    /// it once; both start true.
    /// </summary>
    private bool isEnter = true;
    private bool isExit = true;
    private bool isDelete;

    private Action<LocalApp, bool> onItemClick;

    public override void SetData(LocalApp data)
    {
        Data = data;
        if (Data == null)
        {
            gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(true);
        appName.text = Data.appName;
        icon.texture = Data.icon;
        // Clearing first means a reused tile runs the delete handler only once per click.
        deleteBtn.onClick.RemoveAllListeners();
        deleteBtn.onClick.AddListener(OnDeleteButtonClick);
    }

    public void SetState(bool isdelete)
    {
        if (isdelete)
        {
            deleteBtn.gameObject.SetActive(true);
        }
        else
        {
            deleteBtn.gameObject.SetActive(false);
        }
    }

    public void SetOnItemClick(Action<LocalApp, bool> onItemClick)
    {
        this.onItemClick = onItemClick;
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        
    }

    private void OnDeleteButtonClick()
    {
        if (onItemClick != null)
        {
            onItemClick(Data, true);
        }
        Debug.Log("VXN Delete app packageName : " + Data.packageName);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        if (isEnter)
        {
            transform.localScale = Vector3.one * 1.2f;
            isEnter = false;
            isExit = true;
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (isExit)
        {
            transform.localScale = Vector3.one * 1.0f;
            // isEnter is re-armed only 0.05 s later, so a pointer that comes back within that time
            // does not enlarge the tile.
            StartCoroutine(SleepTime(0.05f));
            isExit = false;
        }
    }

    /// <summary>
    /// Restores normal size so a tile disabled while hovered does not come back enlarged.
    /// </summary>
    private void OnDisable()
    {
        transform.localScale = Vector3.one * 1.0f;
    }

    private IEnumerator SleepTime(float time)
    {
        yield return new WaitForSeconds(time);
        isEnter = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        
        if (!isDelete)
        {
            if (onItemClick != null )
            {
                onItemClick(Data, false);
            }
        }
        Debug.Log("VXN Launch app packageName : " + Data.packageName);
    }
}
