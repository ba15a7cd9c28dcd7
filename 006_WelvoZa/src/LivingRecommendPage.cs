/*
 * Drives a panel made of a tab group and three vertical marquees, one per content kind, and only
 * the marquee for the selected tab is shown. SetLivingRecommendContainerData rebuilds the tabs
 * from whichever lists are present and clears all three marquees. A tab click stores the chosen
 * tab and reports it through OnRecommendTabItemClick. The matching Set...DataList method then
 * fills its marquee, but only when the stored tab is of its kind. Item clicks from any marquee
 * queue a LiveMatchAndShowUnSelectMessage before they are forwarded to the public callbacks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DispatchMessageType = IxvoRa.Class.PostMessageType;

public class LivingRecommendPage : MonoBehaviour
{
    const int ITEM_PER_CELL = 6;
    public LivingRecommandGroup livingRecommendGroup;
    public VerticalMarqueeGroup recommendMarqueeGroup;
    public VerticalMarqueeGroup explainationMarqueeGroup;
    public VerticalMarqueeGroup commentaryMarqueeGroup;
    /// <summary>
    /// Replaced each time a marquee is filled, and holds the delegate of the marquee being shown.
    /// </summary>
    private IMarqueeDelegate currentMarqueeDelegate;
    /// <summary>
    /// Set only by a tab click. Each Set...DataList method reads its tabEnum, so a tab must be
    /// assigned before any of them is called.
    /// </summary>
    private LivingRecommendTabData currentSelectTabData;
    private List<LivingRecommendTabData> tabDataList;

    public Action<LivingRecommendData> OnRecommendItemClick { get; set; }
    public Action<LivingExplanationData> OnExplanationItemClick { get; set; }
    public Action<LivingCommentaryData> OnCommentaryItemClick { get; set; }

    public Action<LivingRecommendTabData> OnRecommendTabItemClick { get; set; }

    public void Init()
    {
    }

    public void Release()
    {
    }

    public void SetLivingRecommendContainerData(LivingRecommendContainerData livingRecommendContainerData)
    {
        if (tabDataList == null)
        {
            tabDataList = new List<LivingRecommendTabData>();
        }
        tabDataList.Clear();
        // Tabs are added in a fixed order: explanation, commentary, then recommendation. A tab is
        // added only for a list that is not null, so an empty but non-null list still gets one.
        if (livingRecommendContainerData.livingExplanationDataList != null)
        {
            LivingRecommendTabData livingRecommendTabData = new LivingRecommendTabData();
            livingRecommendTabData.tabName = "更多视角";
            livingRecommendTabData.tabEnum = LivingRecommandTypeEnum.explanation;
            tabDataList.Add(livingRecommendTabData);
        }

        if (livingRecommendContainerData.livingCommentaryDataList != null)
        {
            LivingRecommendTabData livingRecommendTabData = new LivingRecommendTabData();
            livingRecommendTabData.tabName = "解说";
            livingRecommendTabData.tabEnum = LivingRecommandTypeEnum.commentary;
            tabDataList.Add(livingRecommendTabData);
        }

        if (livingRecommendContainerData.livingRecommendDataList != null)
        {
            LivingRecommendTabData livingRecommendTabData = new LivingRecommendTabData();
            livingRecommendTabData.tabName = "相关推荐";
            livingRecommendTabData.tabEnum = LivingRecommandTypeEnum.recommand;
            tabDataList.Add(livingRecommendTabData);
        }


        // The group and every marquee are cleared before the new tabs are built.
        livingRecommendGroup.ClearGroup();

        recommendMarqueeGroup.ClearMarquee();
        explainationMarqueeGroup.ClearMarquee();
        commentaryMarqueeGroup.ClearMarquee();
        livingRecommendGroup.InitGroup(tabDataList, OnLivingRecommendGroupClick);
        // When all three lists are null, no tab exists and no default tab is selected.
        if (tabDataList.Count > 0)
        {
            livingRecommendGroup.SelectDefaultButton(0);
        }
    }

    public void SetLivingRecommendDataList(List<LivingRecommendData> dataList)
    {
        // Data that arrives for a tab that is no longer selected is logged and dropped, so it
        // cannot replace the marquee of the current tab.
        if (currentSelectTabData.tabEnum != LivingRecommandTypeEnum.recommand)
        {
            Debug.LogError("currentSelectTabData is " + currentSelectTabData.tabEnum + " not recommend");
            return;
        }
        // Only the recommendation marquee stays visible, and the other two are hidden.
        recommendMarqueeGroup.gameObject.SetActive(true);
        explainationMarqueeGroup.gameObject.SetActive(false);
        commentaryMarqueeGroup.gameObject.SetActive(false);

        // A new delegate is built on every call, and the marquee is reloaded from cell 0.
        currentMarqueeDelegate = new LivingRecommendDelegate(dataList, OnLivingRecommendItemClick);
        recommendMarqueeGroup.SetMarqueeDelegate(currentMarqueeDelegate);
        recommendMarqueeGroup.ReloadMarquee(0);
    }

    public void SetLivingExplanationDataList(List<LivingExplanationData> dataList)
    {
        // Same guard as the recommendation list, here for the explanation tab.
        if (currentSelectTabData.tabEnum != LivingRecommandTypeEnum.explanation)
        {
            Debug.LogError("currentSelectTabData is " + currentSelectTabData.tabEnum + " not explanation");
            return;
        }
        recommendMarqueeGroup.gameObject.SetActive(false);
        explainationMarqueeGroup.gameObject.SetActive(true);
        commentaryMarqueeGroup.gameObject.SetActive(false);

        currentMarqueeDelegate = new LivingExplainationDelegate(dataList, OnLivingExplainationItemClick);
        explainationMarqueeGroup.SetMarqueeDelegate(currentMarqueeDelegate);
        explainationMarqueeGroup.ReloadMarquee(0);
    }
    public void SetLivingCommentaryDataList(List<LivingCommentaryData> dataList)
    {
        if (currentSelectTabData.tabEnum != LivingRecommandTypeEnum.commentary)
        {
            Debug.LogError("currentSelectTabData is " + currentSelectTabData.tabEnum + " not commentary");
            return;
        }

        recommendMarqueeGroup.gameObject.SetActive(false);
        explainationMarqueeGroup.gameObject.SetActive(false);
        commentaryMarqueeGroup.gameObject.SetActive(true);

        currentMarqueeDelegate = new LivingCommentaryDelegate(dataList, OnLivingCommentaryItemClick);
        commentaryMarqueeGroup.SetMarqueeDelegate(currentMarqueeDelegate);
        commentaryMarqueeGroup.ReloadMarquee(0);
    }

    void OnLivingRecommendGroupClick(LivingRecommendTabData data)
    {
        // The tab is stored before the event fires. A handler that calls a Set...DataList method
        // right away therefore passes that method's tab check.
        currentSelectTabData = data;

        OnRecommendTabItemClick?.Invoke(data);
    }

    void OnLivingRecommendItemClick(LivingRecommendData livingRecommendData)
    {
        // The unselect message is queued rather than sent at once, and then the data goes to the
        // owner.
        SingletonMono<MessageCenter>.Instance.DispatchMessage(new LiveMatchAndShowUnSelectMessage(), DispatchMessageType.Queued);
        OnRecommendItemClick?.Invoke(livingRecommendData);
    }

    void OnLivingExplainationItemClick(LivingExplanationData livingExplanationData)
    {
        SingletonMono<MessageCenter>.Instance.DispatchMessage(new LiveMatchAndShowUnSelectMessage(), DispatchMessageType.Queued);
        OnExplanationItemClick?.Invoke(livingExplanationData);
    }

    void OnLivingCommentaryItemClick(LivingCommentaryData livingCommentaryData)
    {
        SingletonMono<MessageCenter>.Instance.DispatchMessage(new LiveMatchAndShowUnSelectMessage(), DispatchMessageType.Queued);
        OnCommentaryItemClick?.Invoke(livingCommentaryData);
    }
}
