/*
 * Wraps a button so that each click calls OnClickListener, if one is assigned. The click handler
 * is attached in OnCreate.
 */
using UnityEngine;
using UnityEngine.UI;

public class RefreshButton : BaseView
{

    public const string Prefb = "Widget/RefreshButton";

    public Button refreshBtn;
    public System.Action OnClickListener;


    public override void OnCreate()
    {
        base.OnCreate();
        refreshBtn.onClick.AddListener(OnClicked);
    }

    private void OnClicked()
    {
        OnClickListener?.Invoke();
    }
}
