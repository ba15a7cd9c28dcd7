/*
 * Paged list of TV channels, six per page. FetchData loads channel data for CompData.location,
 * stores converted copies in CompData.data and then asks LivingBusiness for current programmes. It
 * calls SetData whether or not that request succeeds. Binding highlights the channel whose pID
 * matches the asset that is playing. A click either goes to an external OnItemClick handler or
 * opens VideoPlayWindow with a callback that starts the live channel. Wi-Fi notifications switch
 * between the list and a no-network placeholder.
 */
using System;
using System.Collections.Generic;
using WelvoZa;
using IxvoRa.Class;
using Newtonsoft.Json;
using UnityEngine;

public class TVStation05 : PaginationCompPresenter<TVStation05Item, TVStationChannelDataModel>
{   
    /// <summary>
    /// Last highlighted channel; selectedData is used to reapply the highlight after a page change.
    /// </summary>
    private int selectedIndex;
    private TVStationChannelDataModel selectedData;

    public GameObject noNetObj;

    /// <summary>
    /// Highlights the item when its pID equals the asset id of the current video.
    /// </summary>
    protected override void OnBindItem(TVStation05Item item, TVStationChannelDataModel data, int index)
    {
        item.SetData(data);
        item.Index = index;
        item.OnItemClick = OnItemClickCallback;
        if (data?.pID == VideoSourceAdapter.currentVideo?.assetId)
        {
            item.Select();
            selectedIndex = item.Index;
            selectedData = data;
        }
        else
        {
            item.Deselect();
        }
    }

    /// <summary>
    /// A page change reapplies the highlight to the items now visible. A Lego_Index above 0 in the
    /// page args opens the page containing that row: 13 / 6 = page 2 (zero-based, integer
    /// division). The value is then set to -1 so later refreshes start at page 0.
    /// </summary>
    protected override void OnRefreshView()
    {
        marqueeGroup.SetMarqueeDelegate( this);
        marqueeGroup.PageNumAction += (index, total) =>
        {
            if (selectedData == null) return;
            ChangeItemState( GetComponentsInChildren<TVStation05Item>(), selectedData);
        };
        
        var pagePresenter = GetPagePresenter();
        if (pagePresenter != null && pagePresenter.Args != null)
        {
            var rowIndex = pagePresenter.Args.GetInt("Lego_Index");
            if (rowIndex > 0)
            {
                var marqueeIndex = rowIndex / GetPageSize();
                marqueeGroup.ReloadMarquee(marqueeIndex);
                pagePresenter.Args.PutInt("Lego_Index", -1);
                return;
            }
        }
        
        marqueeGroup.ReloadMarquee(0);
    }

    protected override TVStation05Item OnCreateItem(Transform itemContainer, int index, List<Transform> recyclers)
    {
        // The item is created without a parent; the container and recycler list are not used here.
        return Instantiate(itemPrefab).GetComponent<TVStation05Item>();
    }

    protected override void FetchData()
    {
        IxvoRa.Class.Singleton<HomeWindowBusinessManger>.Instance.legoApiHander.GetCompData(
            CompData.location,
            resp =>
            {
                var models = HomeWindowBusinessManger.Convert<TVStationChannelDataModel>(resp);
                
                if (models != null)
                {
                    var list = new List<ComponentDataModel>();
                    foreach (var model in models)
                    {
                        // A JSON round trip turns each channel into a ComponentDataModel, carrying
                        // over the members with matching names.
                        var datamode2 = JsonConvert.DeserializeObject<ComponentDataModel>(JsonConvert.SerializeObject(model));
                        list.Add(datamode2);
                    }
                    CompData.data = list;
                    // If conversion gives null, CompData.data is left unchanged and SetData is not
                    // called.
                    GetNowPlayingBills(models);
                }
            });
    }

    /// <summary>
    /// Also the divisor that turns Lego_Index into a page number.
    /// </summary>
    protected override int GetPageSize()
    {
        return 6;
    }
    
    /// <summary>
    /// When VideoPlayWindow is on top, the clicked channel is highlighted among all sibling items,
    /// inactive ones included; otherwise the item is deselected. With no external handler, clicking
    /// the channel already playing does nothing.
    /// </summary>
    private void OnItemClickCallback(ExposableItem<TVStationChannelDataModel> item, TVStationChannelDataModel data)
    {
        if (IxvoRa.Class.Singleton<WindowManager>.Instance.windowStack.Peek() ==
            PageID.VideoPlayWindow)
        {
            ChangeItemState( item.transform.parent.GetComponentsInChildren<TVStation05Item>(true), data);
            selectedIndex = item.Index;
        }
        else
        {
            item.Deselect();
        }

        if (OnItemClick == null)
        {
            if (data.pID == VideoSourceAdapter.currentVideo?.assetId)
            {
                return;
            }

            // 视频播放界面回调
            System.Action loadedCallback = () =>
            {
                VideoSourceAdapter.Create()
                    .SetAssetId(data.pID)
                    .SetContId(data.pID)
                    .SetName(data.name)
                    .SetSourceEnum(PlaySourceEnum.TVChannelLive)
                    .SetDataAction( data.action)
                    .Save();
            };

            var bundle = new Bundle();
            bundle.PutString("Lego_PageId", CompData.PageId());
            // Stored so that returning to this page reopens the page containing this item.
            bundle.PutInt("Lego_Index", ((TVStation05Item) item).Index);
            bundle.Put("Loaded_Callback", loadedCallback);
            
        
            IxvoRa.Class.Singleton<WindowManager>.Instance.ShowPage(PageID.VideoPlayWindow, bundle,
                    new FadeInAnim(), new FadeOutAnim());
        }
        else
        {
            OnItemClick(data);
        }
    }

    private void GetNowPlayingBills(List<TVStationChannelDataModel> channels)
    {
        // Channel ids are joined with commas. If LivingBusiness is not found, the null-conditional
        // call skips the request and SetData never runs.
        var ids = CommonUtils.Join(channels, ",", (in TVStationChannelDataModel it) => it?.pID);
        Singleton<BusinessManager>.Instance.GetBusiness<LivingBusiness>(BusinessName.LivingBusiness)?.GetNowPlayingBills(ids, bills => { OnGetNowPlayingBills( channels, bills); SetData(channels); }, err =>
        {
            LorroLin.MGPLogger.LogInfo("Failed to get now and next playing bills with error: {0}", err);
            SetData( channels);
        });
    }

    /// <summary>
    /// Updates channel objects in place before SetData shows them. Bills with no current programme,
    /// or whose channel pID matches no channel, are skipped.
    /// </summary>
    private void OnGetNowPlayingBills(List<TVStationChannelDataModel> channels, List<NowNextPlayingBillModel> bills)
    {
        if (bills == null || bills.Count <= 0) return;
        foreach (var data in bills)
        {
            if (data.now == null) continue;
            var channel = channels.Find(it => it.pID == data.tvData?.pID);
            if (channel != null)
            {
                channel.nowPlaying = data.now.contName;
                channel.startTime = data.now.startHours;
                channel.endTime = data.now.endHours;
            }
        }
    }

    private void DeselectItem( Transform parent, int index)
    {
        // Indexes outside the parent's children are ignored.
        if (index < 0 || index >= parent.childCount) return;
        parent.GetChild(index).GetComponent<TVStation05Item>()?.Deselect();
    }

    /// <summary>
    /// Compares each item's Data with the channel using ==. Only matching items are selected, and
    /// selectedData changes only when a match exists.
    /// </summary>
    private void ChangeItemState(TVStation05Item[] items, TVStationChannelDataModel data)
    {
        foreach (var item in items)
        {
            if (item.Data == data)
            {
                item.Select();
                selectedData = data;
            }
            else
            {
                item.Deselect();
            }
        }
    }

    private void Start()
    {
        // Registers for Wi-Fi changes; OnDestroy removes the observer, tolerating a null
        // NotificationCenter instance.
        SingletonSuperMono<NotificationCenter>.Instance.AddObsever("Changed_state_wifi_PBRequest", ChangeWifiState);
        noNetObj.gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        SingletonSuperMono<NotificationCenter>.Instance?.RemoveObsever("Changed_state_wifi_PBRequest", ChangeWifiState);
    }

    public void ChangeWifiState(AbstractNotificationMessage handler)
    {
        if (handler.messageName == "Changed_state_wifi_PBRequest")
        {
            // A value of 0 shows the no-network object and hides the items; any other value does
            // the reverse.
            if ((handler as WelvoZa.NetWork.WiFiChangedMessage).value == 0)
            {
                noNetObj.SetActive(true);
                itemContainer.gameObject.SetActive(false);
            }
            else
            {
                noNetObj.SetActive(false);
                itemContainer.gameObject.SetActive(true);
            }
        }
    }
}
