using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// Token: 0x020002D1 RID: 721
public class SettingsButton : MonoBehaviour, IPointerEnterHandler, IEventSystemHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler
{

    /// <summary>
    /// Raised on pointer up rather than on down, so a press fires once as it is released.
    /// </summary>
    public Action OnSettingsButtonClick { get; set; }

    public Image[] backGrounds;

    public Sprite[] focusTextures;

    public Sprite[] unfocusTextures;

    // Token: 0x06000FBF RID: 4031 RVA: 0x00050C8A File Offset: 0x0004EE8A
    public void OnPointerDown(PointerEventData eventData)
    {
    }

    // Token: 0x06000FC0 RID: 4032 RVA: 0x00050E0F File Offset: 0x0004F00F
    public void OnPointerEnter(PointerEventData eventData)
    {
        this.OnFocus();
    }

    // Token: 0x06000FC1 RID: 4033 RVA: 0x00050E17 File Offset: 0x0004F017
    public void OnPointerExit(PointerEventData eventData)
    {
        this.UnFocus();
    }

    public void ChangeImage(Sprite images)
    {
        // Only the first background is changed; backGrounds must hold at least one image.
        backGrounds[0].sprite = images;
    }

    // Token: 0x06000FC2 RID: 4034 RVA: 0x00050E20 File Offset: 0x0004F020
    private void OnFocus()
    {
        // Focus grows the button by a tenth and tints the first background blue; UnFocus undoes
        // both.
        base.transform.localScale = Vector3.one * 1.1f;
        backGrounds[0].color = new Color(0f, 0.529f, 0.95f, 1f);
    }

    // Token: 0x06000FC3 RID: 4035 RVA: 0x00050E59 File Offset: 0x0004F059
    private void UnFocus()
    {
        base.transform.localScale = Vector3.one * 1f;
        backGrounds[0].color = new Color(1f, 1f, 1f, 1f);
    }

    // Token: 0x06000FC4 RID: 4036 RVA: 0x00050E94 File Offset: 0x0004F094
    private void OnDisable()
    {
        // Resetting on disable stops a button hidden while pointed at from coming back scaled and
        // tinted.
        this.UnFocus();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (OnSettingsButtonClick != null)
        {
            OnSettingsButtonClick();
        }
    }
}
