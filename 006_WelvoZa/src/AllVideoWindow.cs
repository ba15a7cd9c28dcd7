/*
 * Shows the first content group of one page in a window that has an exit button. SetData stores
 * the page ID and title, then asks HomeWindowBusinessManger for that page. The reply callback
 * renames the first group to the stored title and passes it to the GroupCompView that Awake
 * created under this object. Awake adds the exit-button listener and OnDestroy removes it. An exit
 * click first returns to the previous window and then resets the group view to its default state.
 */
using WelvoZa;
using IxvoRa.Class;
using IxvoRa.Method;
using UnityEngine;
using UnityEngine.UI;
public class AllVideoWindow : WindowBase {

    public Button ExitButton;

    // 组件的view
    private GroupCompView groupCompView;

    public GroupCompView CompView => groupCompView;
    // 页面ID
    private string pageID;

    // 页面title
    private string title;

    public void SetData(string pageID, string title)
    {
        this.pageID = pageID;
        this.title = title;

        // The callback reads the title field when the reply arrives, so if SetData runs again
        // before that, the later title is used.
        GetData(pageID);
    }

    /// <summary>
    /// 获取数据
    /// </summary>
    /// <param name="pageID"></param>
    void GetData(string pageID)
    {
        if (VerificationUtils.IsNullOrEmpty(pageID))
        {
            // An empty page ID sends no request, and the view keeps whatever it showed before.
            return;
        }

        Singleton<HomeWindowBusinessManger>.Instance.GetHomePageData(pageID, delegate (PageModel pageData)
        {
            // Only the first group is shown. A null or empty group list, or a view that has not
            // been created yet, leaves the view unchanged.
            if (pageData.groups != null && pageData.groups.Count > 0 && groupCompView != null)
            {
                //更新title
                pageData.groups[0].name = title;
                groupCompView.SetData(pageData.groups[0], true);
            }

        });
    }

    // 窗口创建的时候调用
    private void OnCreate()
    {
        //创建组件，添加到content中
        if (groupCompView == null)
        {
            groupCompView = ViewFactory.Create<GroupCompView>(GlobalDefine.CompPath + "GroupCompView", this.gameObject.transform);
        }

        //点击退出
        ExitButton.onClick.AddListener(OnButtonClick);
    }

    protected override  void OnWindowShow()
    {
    }

    protected override void OnWindowHide()
    {
    }

    // 窗口释放的时候调用
    private void OnRelease()
    {
        ExitButton.onClick.RemoveListener(OnButtonClick);
    }


    // 挂载在GameOnject上的时候调用
    private void Awake()
    {
        OnCreate();
    }

    // 脱离GameObject的时候调用
    private void OnDestroy()
    {
        OnRelease();
    }

    /// <summary>
    /// 按钮点击事件
    /// </summary>
    private void OnButtonClick()
    {
        Singleton<WindowManager>.Instance.ReturnToPrevious();

        SetDefaultUI();
    }

    /// <summary>
    /// 设置UI默认页
    /// </summary>
    private void SetDefaultUI()
    {
        groupCompView.SetDefaultUI();
    }

    public override void OnWindowResume()
    {
    }

    public override void OnWindowDestory()
    {
        Destroy(this.gameObject);
    }
}
