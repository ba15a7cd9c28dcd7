/*
 * Shows a user's purchase history in two tabs, membership orders and purchased programs, each in
 * its own EnhancedScroller. The window is the delegate for both scrollers, and its delegate
 * methods pick the list and cell type from currentSegmentIndex. OnWindowShow builds the state map,
 * wires listeners and notifications, and decides through DoRefresh whether the unsubscribe toggle
 * is visible. When online and logged in it calls InitData, which selects a tab; that tab's toggle
 * handler then fetches data through MobileRequest. OnWindowHide clears both lists and scrollers
 * and removes each listener and observer that OnWindowShow adds, so the two must change together.
 * The floating unsubscribe button hands the flow to the state machine.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using EnhancedUI.EnhancedScroller;
using WelvoZa;
using IxvoRa.Class;
using UnityEngine;
using UnityEngine.UI;

namespace MGP_CardBoard.Window
{
    public class PurchaseHistoryWindow : WindowBase, IEnhancedScrollerDelegate
    {
        /// <summary>
        /// Value stored in currentSegmentIndex; membership is 0 and programs follow it.
        /// </summary>
        public enum PurchaseSegmentIndex
        {
            MemberShipSegmentIndex = 0,
            ProgrameSegmentIndex
        }

        /// <summary>
        /// Key read from the window's param bundle in InitData; a value of 0 hides the program tab
        /// while membership is shown, and with no param the comparison is false, so the tab stays
        /// enabled.
        /// </summary>
        public const string SEGMENT_INDEX = "segmentIndex";
        public Button Back_Button;
        public Toggle Unsubscribe_Button; //解约
        /// <summary>
        /// Cached visibility of the unsubscribe toggle, taken from the toggle itself at the end of
        /// DoRefresh, so it can be restored after the network comes back.
        /// </summary>
        bool UnsubscribeState; //解约状态
        public Button floatingUnsubscribeBtn; //解约浮动按钮
        public GameObject iosUnsubscribeAlertView; //退订提示窗
        public Button iosAlertViewBtn; //退订提示窗按钮
        public GameObject emptyGameObj; //空态
        public Text emptyText; //空态文字
        //会员退订前提示窗
        public GameObject MemberPreUnsubscribeRoot; //会员退订前
        public Button buttonPromptCancle; //取消按钮
        public Button buttonPromptConfirm; //确定按钮
        //会员退订窗口
        public GameObject MemberUnsubscribeRoot; //自动退订
        public Button buttonUnsubscribeCancle; //取消按钮
        public Button buttonUnsubscribeConfirm; //退订按钮
        public Button buttonUnsubscribeGetSms; //获取验证码按钮
        public Text textUserMobile; //用户的手机号
        //会员退订成功窗口
        public GameObject UnsubscribeSucceed; //退订成功
        public Button buttonUnsubscribeSucceed; //退订成功

        public Toggle toggleProgram;

        public Text toggleProgramText; //节目标签文字
        public Toggle toggleMember;
        public InputField smsCodeTextField;

        //会员的
        public EnhancedScroller purchasedScroller;

        public EnhancedScrollerCellView purchasedMemberItem;

        /// <summary>
        /// Replaced by the filtered response in GetMemberShipOrderList and emptied when the
        /// membership tab is switched off; OnMemberClick fetches again whenever it is empty.
        /// </summary>
        List<OrderItemModel> memberShipOrderList = new List<OrderItemModel>();

        //节目的
        public GameObject noNetObj;
        public Button noNetRefreshButton;
        public EnhancedScroller purchaseProgramScroller;
        public EnhancedScrollerCellView purchasedProgramItem;

        /// <summary>
        /// Chooses which list and cell size the scroller delegate methods use, and lets late
        /// network callbacks skip the empty state when the user has already switched to the other
        /// tab.
        /// </summary>
        public PurchaseSegmentIndex currentSegmentIndex;

        private PurchaseHistoryStateMachine purchaseHistoryStateMachine = new PurchaseHistoryStateMachine();
        /// <summary>
        /// Replaced wholesale by the program response, which may be null, so readers check for
        /// null.
        /// </summary>
        private List<PurchasedProgramModel> purchaseVideoList = new List<PurchasedProgramModel>();

        /// <summary>
        /// Built on the first show only and reused on later shows; the state machine is
        /// re-initialised with it on every show.
        /// </summary>
        private Dictionary<PurchaseHistoryState, IState<PurchaseHistoryWindow>> dic;

        private RectTransform Container;

        protected override void OnWindowShow()
        {
            // Keeps the native mobile input field visible while the SMS code is typed.
            smsCodeTextField.shouldHideMobileInput = false;
            if (dic == null)
            {
                dic = new Dictionary<PurchaseHistoryState, IState<PurchaseHistoryWindow>>()
                {
                    { PurchaseHistoryState.eDefault, new DefaultShowState() },
                    { PurchaseHistoryState.eMemberPreUnsubscribe, new MemberPreUnsubscribeState() },
                    { PurchaseHistoryState.eMemberUnsubscribe, new MemberUnsubscribeState() },
                };
            }
            // Every show starts the state machine in eDefault, whatever state the last visit ended
            // in.
            purchaseHistoryStateMachine.Init(this, dic, PurchaseHistoryState.eDefault);
            purchasedScroller.Delegate = this;
            purchaseProgramScroller.Delegate = this;
            Back_Button.onClick.AddListener(OnBackButtonClick);
            // Reset here while no value-change listener is attached, so this does not fire
            // OnUnsubscribeButtonClick.
            Unsubscribe_Button.isOn = false;
            // Hidden first so DoRefresh decides visibility from a known state; if DoRefresh's
            // login and info check fails, the button stays hidden and UnsubscribeState ends up
            // false.
            Unsubscribe_Button.gameObject.SetActive(false);
            DoRefresh(); //获取解约状态
            floatingUnsubscribeBtn.gameObject.SetActive(false);
            Unsubscribe_Button.onValueChanged.AddListener(OnUnsubscribeButtonClick);
            floatingUnsubscribeBtn.onClick.AddListener(OnUnsubscribeButtonDidPressed);
            iosAlertViewBtn.onClick.AddListener(OnDismissIosUnsubscribeAlertView);
            toggleProgram.onValueChanged.AddListener(OnProgramClick);
            toggleMember.onValueChanged.AddListener(OnMemberClick);
            noNetRefreshButton.onClick.AddListener(OnRefreshNetwork);

            SingletonSuperMono<NotificationCenter>.Instance.AddObsever("Changed_state_wifi_PBRequest", ChangeWifiState);
            SingletonSuperMono<AccountManager>.Instance.OnGetCanCheckBackInfoCallback += OnGetCanCheckBackInfoCallback;
            // Each show opens on the membership tab, because InitData reads this value to pick the
            // toggle.
            currentSegmentIndex = PurchaseSegmentIndex.MemberShipSegmentIndex;

            // Offline, no data is requested; the no-network panel's refresh button or a wifi
            // notification retries later.
            if (!SingletonSuperMono<WelvoZa.NetWork.NetWorkManager>.Instance.IsNetConnect)
            {
                noNetObj.SetActive(true);
                Unsubscribe_Button.gameObject.SetActive(false); //如果没网情况可解约状态就改为不可见
            }
            else
            {
                noNetObj.SetActive(false);
                Unsubscribe_Button.gameObject.SetActive(UnsubscribeState); //针对返回页面情况

                if (SingletonSuperMono<AccountManager>.Instance.IsLogin)
                {
                    InitData();
                }
            }
        }

        /// <summary>
        /// Both toggles are set off before one is set on, so that setting is always a real change
        /// and its handler refetches. Example: membership already on means OnMemberClick(false)
        /// clears the list, then OnMemberClick(true) sees an empty list and calls
        /// GetMemberShipOrderList.
        /// </summary>
        void InitData()
        {
            toggleProgram.isOn = false;
            toggleMember.isOn = false;
            if (currentSegmentIndex == PurchaseSegmentIndex.ProgrameSegmentIndex)
            {
                toggleProgram.isOn = true;
            }
            else
            {
                toggleMember.isOn = true;
                // The null-conditional makes a missing param compare as not equal to 0.
                if (param?.GetInt(SEGMENT_INDEX) == 0)
                {
                    toggleProgram.enabled = false;
                    toggleProgramText.text = "";
                }
            }
        }

        /// <summary>
        /// Undoes OnWindowShow: lists and scrollers are emptied, scroller delegates dropped, and
        /// every listener, callback and observer removed, so a later show does not register
        /// handlers twice.
        /// </summary>
        protected override void OnWindowHide()
        {
            memberShipOrderList?.Clear();
            purchaseVideoList?.Clear();
            purchasedScroller.ClearAll();
            purchaseProgramScroller.ClearAll();
            purchasedScroller.Delegate = null;
            purchaseProgramScroller.Delegate = null;
            Back_Button.onClick.RemoveListener(OnBackButtonClick);

            Unsubscribe_Button.onValueChanged.RemoveListener(OnUnsubscribeButtonClick);
            floatingUnsubscribeBtn.onClick.RemoveListener(OnUnsubscribeButtonDidPressed);
            iosAlertViewBtn.onClick.RemoveListener(OnDismissIosUnsubscribeAlertView);
            toggleProgram.onValueChanged.RemoveListener(OnProgramClick);
            toggleMember.onValueChanged.RemoveListener(OnMemberClick);
            noNetRefreshButton.onClick.RemoveListener(OnRefreshNetwork);
            SingletonSuperMono<AccountManager>.Instance.OnGetCanCheckBackInfoCallback -= OnGetCanCheckBackInfoCallback;
            SingletonSuperMono<NotificationCenter>.Instance.RemoveObsever("Changed_state_wifi_PBRequest", ChangeWifiState);
        }

        public override void OnWindowResume()
        {
        }

        public override void OnWindowDestory()
        {
            // Destroying the GameObject also destroys this component and the scrollers under it.
            Destroy(gameObject);
        }

        /// <summary>
        /// Re-evaluates unsubscribe visibility whenever AccountManager delivers new
        /// CanCheckBackInfo; the list argument is not used, and the manager's stored list is read
        /// instead.
        /// </summary>
        void OnGetCanCheckBackInfoCallback(List<CanCheckBackInfoModel> cancheckbackInfo)
        {
            DoRefresh();
        }

        /// <summary>
        /// 会员信息更新后的回调
        /// </summary>
        private void DoRefresh()
        {
            //从AccountManager获取数据
            if ((SingletonSuperMono<AccountManager>.Instance.IsLogin)
                && (SingletonSuperMono<AccountManager>.Instance.DetailUserInfo != null)
                && (SingletonSuperMono<AccountManager>.Instance.MemberInfo != null))
            {
                // Only reached when logged in with both DetailUserInfo and MemberInfo present;
                // otherwise the toggle keeps its current visibility.
                LorroLin.MGPLogger.LogInfo("******PurchaseHistoryWindow 刷新用户信息");
                //判断页面是否需要解约
                if (SingletonSuperMono<AccountManager>.Instance.MemberInfo.memberType == MemberType.Member_VR)
                {
                    // The toggle becomes visible only for a VR member whose first CanCheckBackInfo
                    // entry has contracts, and whose contract at index temp is also VR with
                    // serviceTag "2"; every other case hides it.
                    if (SingletonSuperMono<AccountManager>.Instance.CanCheckBackInfo == null ||
                        SingletonSuperMono<AccountManager>.Instance.CanCheckBackInfo.Count == 0 ||
                        SingletonSuperMono<AccountManager>.Instance.CanCheckBackInfo[0].fullcontracts == null ||
                        SingletonSuperMono<AccountManager>.Instance.CanCheckBackInfo[0].fullcontracts.Count == 0)
                    {
                        Unsubscribe_Button.gameObject.SetActive(false);
                    }
                    else
                    {
                        if (SingletonSuperMono<AccountManager>.Instance.CanCheckBackInfo[0]
                            .fullcontracts[
                                SingletonSuperMono<AccountManager>.Instance.CanCheckBackInfo[0].temp]
                            .memberTypeValue == MemberType.Member_VR &&
                            SingletonSuperMono<AccountManager>.Instance.CanCheckBackInfo[0]
                            .fullcontracts[
                                SingletonSuperMono<AccountManager>.Instance.CanCheckBackInfo[0].temp].serviceTag ==
                            "2")
                        {
                            Unsubscribe_Button.gameObject.SetActive(true);
                        }
                        else
                        {
                            Unsubscribe_Button.gameObject.SetActive(false);
                        }
                    }
                }
                else
                {
                    Unsubscribe_Button.gameObject.SetActive(false);
                }
            }

            // Read back from the toggle's own active flag, so the cached value also covers the
            // case where the check above was skipped.
            UnsubscribeState = Unsubscribe_Button.gameObject.activeSelf;
        }

        /// <summary>
        /// 状态转换
        /// </summary>
        public void ChangeState(PurchaseHistoryState purchaseHistoryState)
        {
            // Used by the floating unsubscribe button and by wifi loss; the states in dic handle
            // the transition.
            purchaseHistoryStateMachine.ChangeState(purchaseHistoryState);
        }

        private void OnBackButtonClick()
        {
            // When the top of the window stack is VideoPlayWindow, back only hides the current
            // dialog instead of returning to the previous window.
            if (WindowManager.Instance.windowStack.Peek() == PageID.VideoPlayWindow)
            {
                DialogManager.Instance.HideDialog();
            }
            else
            {
                WindowManager.Instance.ReturnToPrevious();
            }
        }

        /// <summary>
        /// 解约按钮&浮动按钮逻辑
        /// </summary>
        private void OnUnsubscribeButtonClick(bool ison)
        {
            // The floating button's visibility follows the toggle: on shows it, off hides it.
            if (ison)
            {
                floatingUnsubscribeBtn.gameObject.SetActive(true);
            }
            else
            {
                floatingUnsubscribeBtn.gameObject.SetActive(false);
            }
        }

        // number of cells to use.
        public int GetNumberOfCells(EnhancedScroller scroller)
        {
            // The program count is guarded because the program response may have replaced the list
            // with null; the membership list is never null here.
            int count = 0;
            if (purchaseVideoList != null)
            {
                count = purchaseVideoList.Count;
            }

            // Only the count of the current tab's list is returned, even though the program count
            // is computed first.
            if (currentSegmentIndex == PurchaseSegmentIndex.ProgrameSegmentIndex)
            {
                return count;
            }
            else
            {
                return memberShipOrderList.Count;
            }
        }

        // size of each cell
        public float GetCellViewSize(EnhancedScroller scroller, int dataIndex)
        {
            if (currentSegmentIndex == PurchaseSegmentIndex.ProgrameSegmentIndex)
            {
                // Fixed row heights: 128 for program rows, 263 for membership rows.
                return 128;
            }
            else
            {
                return 263;
            }
        }

        // cell view at given index. remember to Recycle!
        public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
        {
            if (currentSegmentIndex == PurchaseSegmentIndex.ProgrameSegmentIndex)
            {
                PurchasedProgramItem purchaseProgrameItem =
                    purchaseProgramScroller.GetCellView(purchasedProgramItem) as PurchasedProgramItem;

                // A recycled view that is not a PurchasedProgramItem gives no cell here, unlike
                // the membership branch, which instantiates a fresh one.
                if (purchaseProgrameItem == null) return null;

                purchaseProgrameItem.name = "Cell " + dataIndex;
                // Data is bound only when cellIndex is inside the list; otherwise the view is
                // returned with whatever it showed before.
                if (cellIndex <= purchaseVideoList.Count - 1)
                {
                    purchaseProgrameItem.SetData(purchaseVideoList[cellIndex]);
                }

                return purchaseProgrameItem;
            }
            else
            {
                PurchasedMemberItem purchasedMemberItem =
                    purchasedScroller.GetCellView(this.purchasedMemberItem) as PurchasedMemberItem;
                if (purchasedMemberItem == null)
                {
                    // Fallback when the scroller gives no usable view: a copy of the prefab is
                    // instantiated and parented under the scroller's container.
                    purchasedMemberItem = Instantiate(this.purchasedMemberItem.gameObject)
                        .GetComponent<EnhancedScrollerCellView>() as PurchasedMemberItem;
                    purchasedMemberItem.transform.SetParent(purchasedScroller.Container);
                }

                purchasedMemberItem.name = "Cell " + dataIndex;
                if (cellIndex < memberShipOrderList.Count)
                {
                    purchasedMemberItem.setMemberShipOrderData(memberShipOrderList[cellIndex]);
                }

                return purchasedMemberItem;
            }
        }

        /// <summary>
        /// 点击了解约弹窗
        /// </summary>
        private void OnUnsubscribeButtonDidPressed()
        {
            // Switching the toggle off fires OnUnsubscribeButtonClick(false), and the floating
            // button is hidden directly as well, before the pre-unsubscribe state takes over.
            Unsubscribe_Button.isOn = false;
            floatingUnsubscribeBtn.gameObject.SetActive(false);
            ChangeState(PurchaseHistoryState.eMemberPreUnsubscribe);
        }

        /// <summary>
        /// 关闭Ios退订提示
        /// </summary>
        private void OnDismissIosUnsubscribeAlertView()
        {
            iosUnsubscribeAlertView.SetActive(false);
        }

        /// <summary>
        /// 空页面按钮
        /// </summary>
        private void OnEmptyButtonClick()
        {
            // Only the membership tab's empty page leads anywhere; on the program tab this does
            // nothing.
            if (currentSegmentIndex == PurchaseSegmentIndex.MemberShipSegmentIndex)
            {
                //进入会员权益页
                WindowManager.Instance.ShowPage(PageID.MemberShipWindow);
            }
        }

        public void GetMemberShipOrderList()
        {
            OrderListRequest request = new OrderListRequest();
            // A single request for page 1 with up to 200 orders; later pages are never requested.
            request.pageNum = "1";
            request.pageSize = "200";
            MobileRequest.GetOrderListData(request,
                            (isSuccess, modelList) =>
                            {
                                // Clearing matters only when modelList is null; otherwise the list
                                // is replaced by the filtered copy.
                                memberShipOrderList.Clear();
                                if (modelList != null)
                                {
                                    memberShipOrderList = FilteringInvalidData(modelList);
                                }
                                LorroLin.MGPLogger.LogInfo("***全部购买记录***memberShipOrderList:" + memberShipOrderList.Count);
                                // The empty page and the reload only happen if the membership tab
                                // is still current when the reply arrives.
                                if (memberShipOrderList.Count == 0)
                                {
                                    if (currentSegmentIndex == PurchaseSegmentIndex.MemberShipSegmentIndex)
                                    {
                                        ListDataNull();
                                    }
                                }
                                else
                                {
                                    if (currentSegmentIndex == PurchaseSegmentIndex.MemberShipSegmentIndex)
                                    {
                                        emptyGameObj.SetActive(false);
                                        if (purchasedScroller != null)
                                            purchasedScroller.ReloadData();
                                    }
                                }
                            }, (error) =>
                            {
                                ListDataNull();
                            }, null);
        }

        /// <summary>
        /// 按订单状态筛选数据：保留状态 5、7、12 的订单
        /// </summary>
        private List<OrderItemModel> FilteringInvalidData(List<OrderItemModel> modelList)
        {
            // Returns null only for null input; the caller passes non-null lists only, so it
            // always gets a list.
            if (modelList == null)
            {
                return null;
            }
            var tempModelList = new List<OrderItemModel>();
            foreach (var model in modelList)
            {
                // Keeps orders with status 5, 7 or 12 and drops the rest; for example statuses [5,
                // 3, 12] give [5, 12].
                if (model.orderStatus == 5 ||
                    model.orderStatus == 7 ||
                    model.orderStatus == 12)
                {
                    tempModelList.Add(model);
                }
            }
            return tempModelList;
        }

        /// <summary>
        /// 点击了节目标签响应函数 
        /// </summary>
        /// <param name="isOn">Is on.</param>
        public void OnProgramClick(bool isOn)
        {
            // Shows the program scroller and hides the membership scroller when on, and the
            // reverse when off.
            toggleProgram.graphic.gameObject.SetActive(isOn);
            purchaseProgramScroller.gameObject.SetActive(isOn);
            // A normalized vertical position of 1 is the top, so the program list always opens
            // scrolled to its start.
            purchaseProgramScroller.ScrollRect.verticalNormalizedPosition = 1;
            purchasedScroller.gameObject.SetActive(!isOn);
            if (isOn)
            {
                currentSegmentIndex = PurchaseSegmentIndex.ProgrameSegmentIndex;
                toggleMember.graphic.gameObject.SetActive(false);
                CloneProgram();
            }
            else
            {
                // Emptied when leaving the tab, so returning to it always triggers a new request
                // through CloneProgram.
                purchaseVideoList?.Clear();
                purchaseProgramScroller?.ClearAll();
            }
        }

        /// <summary>
        /// 购买会员选中响应函数
        /// </summary>
        public void OnMemberClick(bool isOn)
        {
            toggleMember.graphic.gameObject.SetActive(isOn);
            purchasedScroller.gameObject.SetActive(isOn);
            purchaseProgramScroller.gameObject.SetActive(!isOn);
            if (isOn)
            {
                toggleProgram.graphic.gameObject.SetActive(false);
                currentSegmentIndex = PurchaseSegmentIndex.MemberShipSegmentIndex;
                // Fetches only when the list is empty, which always holds after leaving this tab
                // because the off branch clears it; otherwise the cached orders are redrawn.
                if (memberShipOrderList.Count == 0)
                {
                    GetMemberShipOrderList();
                }
                else
                {
                    emptyGameObj.SetActive(false);
                    if (purchasedScroller != null)
                        purchasedScroller.ReloadData();
                }
            }
            else
            {
                memberShipOrderList.Clear();
                purchasedScroller.ClearAll();
            }
        }

        /// <summary>
        /// 克隆节目
        /// </summary>
        private void CloneProgram()
        {
            Image imgBg = purchaseProgramScroller.GetComponent<Image>();
            // A light grey background (245/255 on each channel) stays while loading or empty, and
            // turns white once programs arrive.
            imgBg.color = new Color(245 / 255f, 245 / 255f, 245 / 255f);
            MobileRequest.GetPurchaseListData(delegate(List<PurchasedProgramModel> modelList)
            {
                // The reply replaces the list object itself, so it may become null.
                purchaseVideoList = modelList;

                if (purchaseVideoList == null || purchaseVideoList.Count == 0)
                {
                    if (currentSegmentIndex == PurchaseSegmentIndex.ProgrameSegmentIndex)
                    {
                        ListDataNull();
                    }
                }
                else
                {
                    imgBg.color = Color.white;
                    emptyGameObj.SetActive(false);
                    if (purchaseProgramScroller != null)
                        purchaseProgramScroller.ReloadData();
                    // Re-activated because an earlier ListDataNull may have hidden the program
                    // scroller.
                    purchaseProgramScroller.gameObject.SetActive(true);
                }
            }, error =>
            {
                ListDataNull();
            });
        }

        /// <summary>
        /// 请求到数据为空或者失败
        /// </summary>
        private void ListDataNull()
        {
            // The message text depends on the current tab; only the program tab also hides its
            // scroller.
            emptyGameObj.SetActive(true);
            if (currentSegmentIndex == PurchaseSegmentIndex.ProgrameSegmentIndex)
            {
                emptyText.text = "您还没有购买过节目";
                purchaseProgramScroller.gameObject.SetActive(false);
            }
            else
            {
                emptyText.text = "您还没有购买记录";
            }
        }

        public void ChangeWifiState(AbstractNotificationMessage handler)
        {
            // The name is checked before the cast, so only the wifi message is read as a
            // WiFiChangedMessage.
            if (handler.messageName == "Changed_state_wifi_PBRequest")
            {
                int wifiState = (handler as WelvoZa.NetWork.WiFiChangedMessage).value;
                // A value of 0 is handled as disconnected: the no-network panel shows, the
                // unsubscribe toggle hides, and the state machine returns to eDefault.
                if (wifiState == 0)
                {
                    noNetObj?.SetActive(true);
                    Unsubscribe_Button.gameObject?.SetActive(false); //如果没网情况可解约状态就改为不可见
                    ChangeState(PurchaseHistoryState.eDefault);
                }
                else
                {
                    // Any non-zero value is handled as connected: data is reloaded and the cached
                    // unsubscribe visibility is restored.
                    noNetObj?.SetActive(false);
                    OnRefreshNetwork();
                    Unsubscribe_Button.gameObject?.SetActive(UnsubscribeState); //有网时恢复可解约状态
                }
            }
        }

        /// <summary>
        /// 刷新网络
        /// </summary>
        private void OnRefreshNetwork()
        {
            //检查网络
            if (!SingletonSuperMono<WelvoZa.NetWork.NetWorkManager>.Instance
                .IsNetConnect)
            {
                // The live connection flag is checked again, so a tap while still offline only
                // keeps the no-network panel up.
                noNetObj?.SetActive(true);
            }
            else
            {
                noNetObj.SetActive(false);
                if (SingletonSuperMono<AccountManager>.Instance.IsLogin)
                {
                    // InitData reselects the current tab by toggling it off and on, so the tab's
                    // data is requested again.
                    InitData();
                }
            }
        }
    }
}
