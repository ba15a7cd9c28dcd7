/*
 * Checks on every tick until the app store window reports InitDone. Then it selects the education
 * category once and moves the window to the none state.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 应用市场就绪状态：由云课堂跳转而来，等窗口初始化完成后切到教育分类，然后进入 none。
/// </summary>
public class AppStoreReadyState : IState<AppStoreWindow>
{
    public AppStoreWindow StateReference
    {
        get; set;
    }

    public void OnStateEnter()
    {
    }

    public void OnStateExit()
    {
    }

    public void OnStateBreathe()
    {
        // 类型列表与精选页检查都完成后才能切换分类
        if (!StateReference.InitDone)
        {
            return;
        }

        GameObject eductionItem = StateReference.GetAppStoreEductionHeadCategoryItem();
        if (eductionItem != null)
        {
            // The click handler switches the category, and then the toggle is turned on so the
            // header shows the same choice.
            StateReference.OnButtonClick(eductionItem);
            Toggle toggle = eductionItem.GetComponent<Toggle>();
            if (toggle != null)
            {
                toggle.isOn = true;
            }
        }
        // This runs even when no education item is found, so the state acts at most once after
        // InitDone.
        StateReference.ChangeAppstoreState(AppStoreStateEnum.none);
    }
}
