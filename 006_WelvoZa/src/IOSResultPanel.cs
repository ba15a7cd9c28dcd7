/*
 * One result panel; it shows itself only when the given status equals its SelfResultStatus, so
 * distinct statuses leave at most one visible.
 */
using UnityEngine;
using UnityEngine.UI;

public class IOSResultPanel : MonoBehaviour
{
    public Button R_CancleBtn;
    public Text  GoodName;

    public GameObject SelfPanelObj;

    public PayResultStatus SelfResultStatus;
    
    /// <summary>
    /// 用于判断展示哪一个支付类型面板
    /// </summary>
    /// <param name="status"></param>
    public void SetStatusShowHidden(PayResultStatus status)
    {
        SelfPanelObj.SetActive( SelfResultStatus == status );
    }
}
