/*
 * Runs a choice panel placed under a HomeWindow, letting the user switch between head control and
 * a handle. While the panel is enabled it disables the parent's exit button and that button's
 * FirstPageBtnThreeState, and it re-enables both when disabled. Picking head control hides the
 * panel, shows the home window's handle button without its highlighted variant, and turns C1
 * control off through NoloC1Manager.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// 切换手柄/头控
/// </summary>
public class ChangeHead : MonoBehaviour
{
    /// <summary>
    /// 使用头控按钮
    /// </summary>
    public Button headBtn;

    /// <summary>
    /// 使用手柄操作按钮
    /// </summary>
    public Button handleBtn;

    /// <summary>
    /// 大厅界面
    /// </summary>
    private HomeWindow homeWindow;


    private void OnEnable()
    {
        if (homeWindow != null)
        {
            homeWindow.ExitBtn.enabled = false;
            homeWindow.ExitBtn.GetComponent<FirstPageBtnThreeState>().enabled = false;
        }
        else if (transform.parent.GetComponent<HomeWindow>() != null)
        {
            homeWindow = transform.parent.GetComponent<HomeWindow>();
            homeWindow.ExitBtn.enabled = false;
            homeWindow.ExitBtn.GetComponent<FirstPageBtnThreeState>().enabled = false;
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        headBtn.onClick.AddListener(OnClickHeadButton);
        handleBtn.onClick.AddListener(OnClickHandleButton);

        if (transform.parent.GetComponent<HomeWindow>() != null)
        {
            homeWindow = transform.parent.GetComponent<HomeWindow>();
        }
    }


    /// <summary>
    /// 切换使用头控按钮，使用头控按钮将隐藏，使用手柄按钮将显示
    /// </summary>
    void OnClickHeadButton()
    {
        gameObject.SetActive(false);
        homeWindow.handleBtn.gameObject.SetActive(true);
        homeWindow.handleHighlightBtn.gameObject.SetActive(false);
        // The flag is cleared before SetNoloC1Controll(false) is called.
        NoloC1Manager.Instance.IsSetC1Controll = false;
        NoloC1Manager.Instance.SetNoloC1Controll(false);
    }

    /// <summary>
    /// 切换使用手柄按钮，隐藏本界面
    /// </summary>
    void OnClickHandleButton()
    {
        gameObject.SetActive(false);
    }

    private void OnDisable()
    {
        // Relies on homeWindow having been found in OnEnable or Start.
        homeWindow.ExitBtn.enabled = true;
        homeWindow.ExitBtn.GetComponent<FirstPageBtnThreeState>().enabled = true;
    }
}
