/*
 * Shows live TV channels grouped by station category, in a paged vertical list. Initialized or
 * Refresh requests the category list. InitChannel keeps only the categories named in nowNeed.
 * GetChannelListData then fetches each category's channels in turn, recursing from the callback,
 * and finally builds the TVGroup tabs and selects the first. Picking a tab calls RefreshIterm,
 * which replaces the channel items.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using IxvoRa.Class;

public class LormeroTVSubWindow : MonoBehaviour
{
    private List<lormeroTVItem> m_itemList = new List<lormeroTVItem>();
    public Text Title;

    public SimpleVerticalScroll verticalScroll;
    public Transform TVcontener;
    public Button ScollUp, ScollDown;
    public lormeroTVItem ItemTemplate;
    public TVGroup TVGroup;
    private LivingBusiness m_busniess;
    private const int TV_ITEM_ONEPAGE = 6;
    private List<List<TVData>> tvdats = new List<List<TVData>>();
    /// <summary>
    /// Used only as a set of the five category names that InitChannel accepts; every value is null.
    /// </summary>
    Hashtable nowNeed = new Hashtable();

    void Start()
    {
        verticalScroll.Initialized(TVcontener, ScollUp, ScollDown, TV_ITEM_ONEPAGE);
        // The names are filled in Start, so they must be in place before InitChannel's reply
        // arrives.
        nowNeed.Add("央视", null);
        nowNeed.Add("卫视", null);
        nowNeed.Add("体育", null);
        nowNeed.Add("纪实", null);
        nowNeed.Add("熊猫", null);
    }

    public void Initialized()
    {
        m_busniess = Singleton<BusinessManager>.Instance.GetBusiness<LivingBusiness>(BusinessName.LivingBusiness);
        m_busniess.GetChannelListData(InitChannel, null);
    }

    public void ReleaseWindow()
    {
    }

    private void CreateItem(TVStationChannelData itemData)
    {
        lormeroTVItem x = Instantiate(ItemTemplate, TVcontener);
        x.gameObject.SetActive(true);
        x.SetData(itemData);
        m_itemList.Add(x);
    }

    public void Refresh()
    {
        if (m_busniess != null)
            m_busniess.GetChannelListData(InitChannel, null);
    }

    public void RefreshIterm(TVData datas)
    {
        foreach (var x in m_itemList)
        {
            Destroy(x.gameObject);
        }
        m_itemList.Clear();
        for (int i = 0; i < datas.tVStationChannelDatas.Count; i++)
        {
            CreateItem(datas.tVStationChannelDatas[i]);
        }
        // Resets the scroll focus so the new items start unscrolled.
        verticalScroll.Reset();
    }

    void InitChannel(string name, List<TVStationLiveData> data, List<TVStationChannelData> Channeldata)
    {
        Debug.Log("mzd : GetChannelListData callback do InitChanel");
        TVGroup.ClearGroup();
        List<TVStationLiveData> starndBy = new List<TVStationLiveData>();
        foreach (TVStationLiveData i in data)
        {
            if (nowNeed.ContainsKey(i.name))
            {
                starndBy.Add(i);
            }
        }
        GetChannelListData(starndBy);
        Debug.Log("mzd :  InitChanel finish");
    }

    /// <summary>
    /// Consumes sourceData from the front. Each callback wraps sourceData[0] and its channels in a
    /// TVData, removes that entry and recurses, so the requests go out one at a time in order.
    /// Example: three categories make three requests, and then the empty list builds the group from
    /// desData. An empty starting list builds an empty group.
    /// </summary>
    private void GetChannelListData(List<TVStationLiveData> sourceData, List<TVData> desData = null)
    {
        if (desData == null)
        {
            desData = new List<TVData>();
        }
        if (sourceData.Count == 0)
        {
            TVGroup.InitGroup(desData, RefreshIterm);
            TVGroup.SelectDefaultButton(0);
            return;
        }
        m_busniess.GetChannelListData((n, d, ch) =>
        {
            TVData tempdata = new TVData();
            tempdata.tVStationLiveData = sourceData[0];
            tempdata.tVStationChannelDatas = ch;
            desData.Add(tempdata);
            sourceData.RemoveAt(0);
            GetChannelListData(sourceData, desData);
        }, sourceData[0]);
    }
}
