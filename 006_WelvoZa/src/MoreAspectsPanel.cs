/*
 * Builds a three-tab panel of recommended live items (explanation, commentary, replay) from a
 * LivingRecommendModel and shows a timed tip. InitMoreAspects clears old items and instantiates
 * one prefab per entry into each tab's parent. SetMenuLabel then reveals the tabs that have data
 * and picks the default tab, which the matching Select method activates. The three Select methods
 * share one pattern: hide the other groups, grey their labels, whiten the chosen one, and show the
 * chosen tab's indicator image only when another tab is also available. ShowAspectTip arms a
 * countdown that Update consumes.
 */
using WelvoZa;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MoreAspectsPanel : BaseMenu
{
    public enum LivePanelType
    {
        Explanation,
        Commentary,
        Replay
    }

    public List<LivingRecommendDataModel> LivingExplanationList;
    public List<LivingRecommendDataModel> livingReplayList;
    public List<LivingRecommendDataModel> livingCommentaryList;
    /// <summary>
    /// Only explanation and replay items are added here; commentary items are not tracked.
    /// ResetPanel clears the list.
    /// </summary>
    public List<AspectItem> AspectItems = new List<AspectItem>();

    public Button ExplantionBtn;
    public GameObject ExplantionImage;
    public GameObject ExplanationGroup;
    public GameObject ExplantionParent;

    public Button ReplayBtn;
    public GameObject ReplayImage;
    public GameObject ReplayGroup;
    public GameObject ReplayParent;

    public Button CommentaryBtn;
    public GameObject CommentaryImage;
    public GameObject CommentaryGroup;
    public GameObject CommentaryParent;

    public GameObject AspectItemPrefab;
    public GameObject CommentaryItemPrefab;

    public GameObject Tip;
    public Text AspectTip;
    /// <summary>
    /// Text color for unselected tab labels; the selected tab's label is set to white.
    /// </summary>
    private Color color = new Color(0.6f, 0.6f, 0.6f, 1);

    /// <summary>
    /// Seconds left to show Tip. Update counts it down and OnDisable sets it to zero.
    /// </summary>
    private float tipsShowTime;
    /// <summary>
    /// Tab chosen by SetMenuLabel and updated by each Select method. If no list qualifies, it keeps
    /// its previous value (Explanation on first use), and InitMoreAspects still selects that tab.
    /// </summary>
    private LivePanelType livePanelSelect;

    /// <summary>
    /// Sets the tip text and starts the countdown. Tip is switched off here and switched back on by
    /// Update while the time is positive, so showTime 2 keeps it visible for about two seconds of
    /// frame time.
    /// </summary>
    public void ShowAspectTip(string tipStr, float showTime)
    {
        AspectTip.text = tipStr;
        Tip.SetActive(false);
        tipsShowTime = showTime;
    }

    public void InitMoreAspects(LivingRecommendModel livingRecommendDataModels)
    {
        // Items from a previous call are destroyed first, so repeated calls do not stack old
        // entries under the tab parents.
        ResetPanel();
        LivingExplanationList = livingRecommendDataModels.explanationList;
        livingReplayList = livingRecommendDataModels.replayList;
        livingCommentaryList = livingRecommendDataModels.commentaryList;
        // Explanation and commentary need at least two entries to get a tab, while replay needs
        // only one. SetMenuLabel and the Select methods repeat the same thresholds, so they must
        // change together.
        if (LivingExplanationList != null && LivingExplanationList.Count > 1)
        {
            SetPanelData(LivingExplanationList, LivePanelType.Explanation);
        }

        if (livingReplayList != null && livingReplayList.Count > 0)
        {
            SetPanelData(livingReplayList, LivePanelType.Replay);
        }

        if (livingCommentaryList != null && livingCommentaryList.Count > 1)
        {
            SetPanelData(livingCommentaryList, LivePanelType.Commentary);
        }

        // This must run after the lists are assigned, because it both reveals the tabs and sets
        // livePanelSelect for the switch below.
        SetMenuLabel();
        switch (livePanelSelect)
        {
            case LivePanelType.Explanation:
                SelectExplanationPanel();
                break;
            case LivePanelType.Replay:
                SelectReplayPanel();
                break;
            case LivePanelType.Commentary:
                SelectCommentaryPanel();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Checks run Replay, then Commentary, then Explanation, and each match overwrites
    /// livePanelSelect, so the default tab priority is Explanation over Commentary over Replay.
    /// Example: 3 replay items and 2 commentary items select Commentary.
    /// </summary>
    private void SetMenuLabel()
    {
        if (livingReplayList != null && livingReplayList.Count > 0)
        {
            ReplayBtn.gameObject.SetActive(true);
            ReplayBtn.onClick.AddListener(SelectReplayPanel);
            ReplayImage.SetActive(false);
            livePanelSelect = LivePanelType.Replay;
        }

        if (livingCommentaryList != null && livingCommentaryList.Count > 1)
        {
            CommentaryBtn.gameObject.SetActive(true);
            CommentaryBtn.onClick.AddListener(SelectCommentaryPanel);
            CommentaryImage.SetActive(false);
            livePanelSelect = LivePanelType.Commentary;
        }

        if (LivingExplanationList != null && LivingExplanationList.Count > 1)
        {
            ExplantionBtn.gameObject.SetActive(true);
            ExplantionBtn.onClick.AddListener(SelectExplanationPanel);
            ExplantionImage.SetActive(false);
            livePanelSelect = LivePanelType.Explanation;
        }
    }

    /// <summary>
    /// ExplantionImage is shown only if commentary or replay also qualifies, so a tab that stands
    /// alone gets no indicator.
    /// </summary>
    public void SelectExplanationPanel()
    {
        CommentaryGroup.SetActive(false);
        CommentaryBtn.GetComponent<Text>().color = color;
        CommentaryImage.SetActive(false);
        ReplayGroup.SetActive(false);
        ReplayImage.SetActive(false);
        ReplayBtn.GetComponent<Text>().color = color;
        ExplantionBtn.GetComponent<Text>().color = Color.white;
        ExplanationGroup.SetActive(true);
        livePanelSelect = LivePanelType.Explanation;

        if (livingCommentaryList != null && livingCommentaryList.Count > 1)
        {
            ExplantionImage.SetActive(true);
        }

        if (livingReplayList != null && livingReplayList.Count > 0)
        {
            ExplantionImage.SetActive(true);
        }
    }

    /// <summary>
    /// Same pattern for replay: the indicator appears only when commentary or explanation also
    /// qualifies.
    /// </summary>
    public void SelectReplayPanel()
    {
        CommentaryGroup.SetActive(false);
        CommentaryBtn.GetComponent<Text>().color = color;
        CommentaryImage.SetActive(false);
        ExplanationGroup.SetActive(false);
        ExplantionImage.SetActive(false);
        ExplantionBtn.GetComponent<Text>().color = color;
        ReplayBtn.GetComponent<Text>().color = Color.white;
        ReplayGroup.SetActive(true);
        livePanelSelect = LivePanelType.Replay;

        if (livingCommentaryList != null && livingCommentaryList.Count > 1)
        {
            ReplayImage.SetActive(true);
        }


        if (LivingExplanationList != null && LivingExplanationList.Count > 1)
        {
            ReplayImage.SetActive(true);
        }
    }

    /// <summary>
    /// Same pattern for commentary: the indicator appears only when replay or explanation also
    /// qualifies.
    /// </summary>
    public void SelectCommentaryPanel()
    {
        ExplanationGroup.SetActive(false);
        ExplantionImage.SetActive(false);
        ExplantionBtn.GetComponent<Text>().color = color;
        ReplayGroup.SetActive(false);
        ReplayImage.SetActive(false);
        ReplayBtn.GetComponent<Text>().color = color;
        CommentaryBtn.GetComponent<Text>().color = Color.white;
        CommentaryGroup.SetActive(true);
        livePanelSelect = LivePanelType.Commentary;

        if (livingReplayList != null && livingReplayList.Count > 0)
        {
            CommentaryImage.SetActive(true);
        }

        if (LivingExplanationList != null && LivingExplanationList.Count > 1)
        {
            CommentaryImage.SetActive(true);
        }
    }


    /// <summary>
    /// Commentary uses its own prefab and parent; explanation and replay share AspectItemPrefab.
    /// </summary>
    private void SetPanelData(List<LivingRecommendDataModel> livingRecommendDataModels, LivePanelType livepaneltype)
    {
        if (livepaneltype == LivePanelType.Commentary)
        {
            CreateCommentary(livingRecommendDataModels);
        }
        else
        {
            CreateAspect(livingRecommendDataModels, livepaneltype);
        }
    }

    private void CreateAspect(List<LivingRecommendDataModel> livingRecommendDatas, LivePanelType livePanelType)
    {
        foreach (var item in livingRecommendDatas)
        {
            GameObject obj = Instantiate(AspectItemPrefab);
            // Only Explanation and Replay reach this switch. Any other type leaves the instance
            // without a parent.
            switch (livePanelType)
            {
                case LivePanelType.Explanation:
                    obj.transform.SetParent(ExplantionParent.transform);
                    break;
                case LivePanelType.Replay:
                    obj.transform.SetParent(ReplayParent.transform);
                    break;
                default:
                    break;
            }

            obj.gameObject.SetActive(true);
            // SetParent here keeps the world transform, which can change localScale under a scaled
            // parent. Forcing a scale of one makes every item match the layout.
            obj.transform.localScale = Vector2.one;
            // Each item receives a reference back to this panel along with its data entry.
            obj.GetComponent<AspectItem>().SetData(this, item);

            AspectItems.Add(obj.GetComponent<AspectItem>());
        }
    }
    private void CreateCommentary(List<LivingRecommendDataModel> livingRecommendDatas)
    {
        foreach (var item in livingRecommendDatas)
        {
            GameObject obj = Instantiate(CommentaryItemPrefab);
            obj.transform.SetParent(CommentaryParent.transform);
            obj.gameObject.SetActive(true);
            obj.transform.localScale = Vector2.one;
            obj.GetComponent<CommentaryItem>().SetData(this, item);
        }
    }

    /// <summary>
    /// The index loop over childCount works because Unity's Destroy is deferred to the end of the
    /// frame, so the child count does not shrink during the loop.
    /// </summary>
    public void ResetPanel()
    {
        AspectItems.Clear();
        for (int i = 0; i < ExplantionParent.transform.childCount; i++)
        {
            Destroy(ExplantionParent.transform.GetChild(i).gameObject);
        }

        for (int i = 0; i < ReplayParent.transform.childCount; i++)
        {
            Destroy(ReplayParent.transform.GetChild(i).gameObject);
        }

        for (int i = 0; i < CommentaryParent.transform.childCount; i++)
        {
            Destroy(CommentaryParent.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Keeps Tip active every frame while the countdown is positive. Once the time reaches zero or
    /// below, it hides Tip if it is still active.
    /// </summary>
    private void Update()
    {
        if (tipsShowTime > 0)
        {
            tipsShowTime -= Time.deltaTime;
            Tip?.SetActive(true);
        }
        else
        {
            if (Tip.activeSelf)
                Tip.SetActive(false);
        }
    }

    /// <summary>
    /// Zeroing the countdown stops a tip from reappearing when the panel is enabled again.
    /// </summary>
    private void OnDisable()
    {
        tipsShowTime = 0;
        Tip.SetActive(false);
    }

    public override void Init()
    {
    }

    public override void Release()
    {
    }
}
