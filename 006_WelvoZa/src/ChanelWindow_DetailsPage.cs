/*
 * Fills one page of a sliding channel window with up to three ChanelWindow_DetailsItem cells,
 * using the first group in the dictionary it receives. SetData clears old cells and records the
 * group and its components. It sends exposure statistics for the first page if no group is current
 * yet, then spawns cells one every 0.1 s through chained ReadySetDate coroutines. Awake subscribes
 * to the manager's Save, move and jump events, and OnDestroy removes the same handlers. The move
 * handlers move the manager's shared group title between this page's Titlelink and TitleContent,
 * depending on where the page sits in its group. JumpDone sends exposure events, and OnClick
 * forwards item clicks and sends click statistics.
 */
using WelvoZa;
using IxvoRa.Class;
using LorroLin;
using SolvaLin;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MGPStatistics = SolvaLin.BraraTix;

public class ChanelWindow_DetailsPage : MonoBehaviour
{
    public GameObject ChanelWindow_Title;
    /// <summary>
    /// Stays -1 until SetData; compared against the manager's curPageNum and jump index.
    /// </summary>
    public int CellNum = -1;

    public GameObject DetailsItem;
    /// <summary>
    /// Parent for the group title while this page holds it; TitleContent is where the title goes
    /// back to.
    /// </summary>
    public Transform Titlelink;
    public Transform link;
    [HideInInspector]
    public Transform TitleContent;

    [HideInInspector]
    public int MoveDir;

    /// <summary>
    /// Written by the manager's Save event through SaveInfo and cleared at the start of Reset.
    /// </summary>
    private bool BeSave;

    public Action<ComponentDataModel> ClickComponet;
    /// <summary>
    /// Rects of spawned cells, kept so Reset can reach each cell and cleared along with the
    /// children.
    /// </summary>
    List<RectTransform> childRts = new List<RectTransform>();
    private List<ComponentDataModel> components;
    string groupname = string.Empty;
    /// <summary>
    /// The key list from the latest SetData. Pending ReadySetDate chains compare against it by
    /// reference to detect that they are stale.
    /// </summary>
    private List<string> activeKeys;
    /// <summary>
    /// Needs at least one key, and the first list needs at least one element; otherwise the
    /// indexing throws. Only the first group is shown.
    /// </summary>
    public void SetData(int cellnum, Dictionary<string, List<ComponentDataModel>> Items)
    {
        this.CellNum = cellnum;
        if (link.childCount != 0)
        {
            UiTools.CleanChild(link);
            childRts.Clear();
        }

        List<string> keys = new List<string>(Items.Keys);
        activeKeys = keys;
        groupname = keys[0];
        components = Items[keys[0]];

        // First-page exposures are sent only while the manager has no current group, and that
        // group is then recorded, so later SetData calls skip this.
        if (CellNum == 0 && String.IsNullOrEmpty(Singleton<ChanelWindowBusinessManager>.Instance.currentGroupName))
        {
            ksLogGroupExpose(groupname);
            Singleton<ChanelWindowBusinessManager>.Instance.currentGroupName = groupname;
            if (components == null)
            {
                return;
            }
            for (int i = 0; i < components.Count; i++)
            {
                ComponentDataModel component = components[i];
                ksLogItemExpose(component);
            }
        }


        //兼容云测试环境某些分组没有数据
        if (Items[keys[0]][0] == null)
        {
            return;
        }

        // The count is passed as both the remaining and the total, so the index totalTimes - times
        // starts at 0. With 3 components the calls run with times 3, 2, 1 and read indices 0, 1,
        // 2, each after a 0.1 s delay.
        int times = Items[keys[0]].Count;
        StaticCoroutine.StartCoroutine(ReadySetDate(keys, Items, times, times));
    }
    /// <summary>
    /// Spawns one cell per call and schedules the next call.
    /// </summary>
    IEnumerator ReadySetDate(List<string> keys, Dictionary<string, List<ComponentDataModel>> Items, int times, int totalTimes)
    {
        yield return new WaitForSeconds(.1f);
        // A newer SetData replaces activeKeys, so this older chain stops here.
        if (keys != activeKeys)
        {
            yield break;
        }
        // A null entry ends the chain, so no later entries are spawned.
        if (Items[keys[0]][totalTimes - times] == null)
        {
            yield break;
        }

        var data = Items[keys[0]][totalTimes - times];

        if (link != null)
        {
            // Entries past the third are not spawned, but the chain still counts down to zero.
            if (link.childCount < 3)
            {
                //因为manager会在三组中移动，所以link中最多只有三个孩子
                GameObject obj = GameObject.Instantiate(DetailsItem, link);
                if (obj != null)
                {
                    // Rows are spaced 338 units apart, or 362 when offsetHeight is non-zero or the
                    // device is full-screen. For example, index 2 sits at y = -676 or -724.
                    if (Singleton<ChanelWindowBusinessManager>.Instance.offsetHeight == 0 && !MGVRRouter.IsFullScreenDevice())
                    {
                        obj.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0 - (totalTimes - times) * 338);
                    }
                    else
                    {
                        obj.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0 - (totalTimes - times) * 362);
                    }
                    var item = obj.GetComponent<ChanelWindow_DetailsItem>();
                    item.SetData(data);
                    // Routed through OnClick so the page can add click statistics before
                    // forwarding.
                    item.ClickComponet = OnClick;
                    childRts.Add((RectTransform)obj.transform);
                }
            }
        }
        // Pre-decrement: the chain ends after the call whose times is 1.
        if (--times != 0)
        {
            StaticCoroutine.StartCoroutine(ReadySetDate(keys, Items, times, totalTimes));
        }
    }


    /// <summary>
    /// Each handler added here is removed in OnDestroy.
    /// </summary>
    private void Awake()
    {
        Singleton<ChanelWindowBusinessManager>.Instance.Save += SaveInfo;
        Singleton<ChanelWindowBusinessManager>.Instance.doMoveLeft += ReadyMoveLeft;
        Singleton<ChanelWindowBusinessManager>.Instance.doMoveRight += ReadyMoveRight;
        Singleton<ChanelWindowBusinessManager>.Instance.JumpIndex += JumpDone;
    }
    private void OnDestroy()
    {
        Singleton<ChanelWindowBusinessManager>.Instance.Save -= SaveInfo;
        Singleton<ChanelWindowBusinessManager>.Instance.doMoveLeft -= ReadyMoveLeft;
        Singleton<ChanelWindowBusinessManager>.Instance.doMoveRight -= ReadyMoveRight;
        Singleton<ChanelWindowBusinessManager>.Instance.JumpIndex -= JumpDone;
    }
    /// <summary>
    /// A page counts as near when it is the current page or an in-range neighbour. For example,
    /// with curPageNum 0 only cells 0 and 1 are near; with totalpageNum 5 and curPageNum 4 only
    /// cells 3 and 4 are. Pages that are not near hide their title in TitleContent.
    /// </summary>
    public void Reset()
    {
        BeSave = false;

        bool NearBy = false;
        if (CellNum == Singleton<ChanelWindowBusinessManager>.Instance.curPageNum
            || (CellNum == Singleton<ChanelWindowBusinessManager>.Instance.curPageNum - 1 && Singleton<ChanelWindowBusinessManager>.Instance.curPageNum != 0)
            || (CellNum == Singleton<ChanelWindowBusinessManager>.Instance.curPageNum + 1 && Singleton<ChanelWindowBusinessManager>.Instance.curPageNum != Singleton<ChanelWindowBusinessManager>.Instance.totalpageNum - 1))
        {
            NearBy = true;
        }

        if (ChanelWindow_Title != null && !BeSave && !NearBy)
        {
            // The title goes back to TitleContent at (48, 0) hidden, and the reference is dropped
            // so a later move can take it again.
            ChanelWindow_Title.transform.SetParent(TitleContent);
            ChanelWindow_Title.GetComponent<RectTransform>().anchoredPosition = new Vector2(48f, 0f);
            ChanelWindow_Title.SetActive(false);
            ChanelWindow_Title = null;
        }

        //item Reset();
        for (int i = 0; i < childRts.Count; i++)
        {
            childRts[i].GetComponent<ChanelWindow_DetailsItem>().Reset();
        }
    }
    private void SaveInfo(bool besave)
    {
        BeSave = besave;
    }
    private void OnClick(ComponentDataModel com)
    {
        ClickComponet?.Invoke(com);

        //埋点 Item点击事件
        ksLogItemClickEvent(com);
    }

    /// <summary>
    /// Only an active page whose CellNum equals the jump index reacts. Item exposures are sent only
    /// if that page is also current, and null components return before the group step. A group
    /// exposure is sent only when the group differs from the manager's current one, which is then
    /// updated.
    /// </summary>
    private void JumpDone(int index, bool isleft, bool needAni)
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        if (index == CellNum)
        {
            if (CellNum == Singleton<ChanelWindowBusinessManager>.Instance.curPageNum)
            {
                //埋点 Item曝光
                if (components == null)
                {
                    return;
                }
                for (int i = 0; i < components.Count; i++)
                {
                    ComponentDataModel component = components[i];
                    ksLogItemExpose(component);
                }
            }

            if (groupname != Singleton<ChanelWindowBusinessManager>.Instance.currentGroupName)
            {
                MGPLogger.LogInfo("------groupExpose------ " + "1");
                ksLogGroupExpose(groupname);
            }
            Singleton<ChanelWindowBusinessManager>.Instance.currentGroupName = groupname;
        }
    }

    /// <summary>
    /// Only pages other than the current one handle the title. With IsGroupOne and a title, nothing
    /// changes. IsGroupFirst returns a held title to TitleContent, visible. IsGroupLast without a
    /// title takes TitleGroups[groupname] onto Titlelink at y 206 when offsetHeight is non-zero,
    /// 204 on a full-screen device, else 182.
    /// </summary>
    public void ReadyMoveLeft()
    {
        MoveDir = -1;

        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        //标题处理
        if (CellNum != Singleton<ChanelWindowBusinessManager>.Instance.curPageNum)
        {
            if (Singleton<ChanelWindowBusinessManager>.Instance.IsGroupOne(CellNum, groupname) && ChanelWindow_Title != null)
            {
                //存一个标题
                return;
            }
            if (Singleton<ChanelWindowBusinessManager>.Instance.IsGroupFirst(CellNum, groupname) && ChanelWindow_Title != null)
            {
                //return到标题栏
                ChanelWindow_Title.transform.SetParent(TitleContent);
                ChanelWindow_Title.GetComponent<RectTransform>().anchoredPosition = new Vector2(48f, 0f);
                ChanelWindow_Title.SetActive(true);
                ChanelWindow_Title = null;
                return;
            }
            if (Singleton<ChanelWindowBusinessManager>.Instance.IsGroupLast(CellNum, groupname) && ChanelWindow_Title == null)
            {
                //安一个标题
                Singleton<ChanelWindowBusinessManager>.Instance.TitleGroups[groupname].transform.SetParent(Titlelink);
                ChanelWindow_Title = Singleton<ChanelWindowBusinessManager>.Instance.TitleGroups[groupname];
                if (Singleton<ChanelWindowBusinessManager>.Instance.offsetHeight != 0)
                {
                    ChanelWindow_Title.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 206f);
                }
                else if (MGVRRouter.IsFullScreenDevice())
                {
                    ChanelWindow_Title.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 204f);
                }
                else
                {
                    ChanelWindow_Title.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 182f);
                }
                
                ChanelWindow_Title.SetActive(true);
                return;
            }
        }
    }
    /// <summary>
    /// Mirror of ReadyMoveLeft: here IsGroupFirst takes the title onto Titlelink, with the same y
    /// offsets, and IsGroupLast returns it to TitleContent, visible.
    /// </summary>
    public void ReadyMoveRight()
    {
        MoveDir = 1;

        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        //标题处理
        if (CellNum != Singleton<ChanelWindowBusinessManager>.Instance.curPageNum)
        {
            if (Singleton<ChanelWindowBusinessManager>.Instance.IsGroupOne(CellNum, groupname) && ChanelWindow_Title != null)
            {
                return;
            }
            if (Singleton<ChanelWindowBusinessManager>.Instance.IsGroupFirst(CellNum, groupname) && ChanelWindow_Title == null)
            {
                //安一个标题
                Singleton<ChanelWindowBusinessManager>.Instance.TitleGroups[groupname].transform.SetParent(Titlelink);
                ChanelWindow_Title = Singleton<ChanelWindowBusinessManager>.Instance.TitleGroups[groupname];
                if (Singleton<ChanelWindowBusinessManager>.Instance.offsetHeight != 0)
                {
                    ChanelWindow_Title.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 206f);
                }
                else if (MGVRRouter.IsFullScreenDevice())
                {
                    ChanelWindow_Title.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 204f);
                }
                else
                {
                    ChanelWindow_Title.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 182f);
                }
                ChanelWindow_Title.SetActive(true);
                return;
            }
            if (Singleton<ChanelWindowBusinessManager>.Instance.IsGroupLast(CellNum, groupname) && ChanelWindow_Title != null)
            {
                ChanelWindow_Title.transform.SetParent(TitleContent);
                ChanelWindow_Title.GetComponent<RectTransform>().anchoredPosition = new Vector2(48f, 0f);
                ChanelWindow_Title.SetActive(true);
                ChanelWindow_Title = null;
            }
        }
    }


    /// <summary>
    /// Sends one ExposeGroupEvent with the location of the first Groupdatas entry whose name
    /// matches; nothing is sent if there is no match or the list is null.
    /// </summary>
    private void ksLogGroupExpose(string groupName)
    {
        if (Singleton<ChanelWindowBusinessManager>.Instance.Groupdatas != null)
        {
            foreach (var channelGroupData in Singleton<ChanelWindowBusinessManager>.Instance.Groupdatas)
            {
                if (channelGroupData.GroupName == groupName)
                {
                    MGPStatistics.SendCustomEvent(new ExposeGroupEvent()
                    {
                        @params = new ExposeGroupEvent.EventParams()
                        {
                            location = channelGroupData.location
                        }
                    });
                    return;
                }
            }
        }
    }

    /// <summary>
    /// When the action or its params are missing, the event still goes out with empty strings, an
    /// index of "-1" and an empty name.
    /// </summary>
    private void ksLogItemExpose(ComponentDataModel component)
    {
        if (component == null)
        {
            return;
        }
        string location = "";
        int index = -1;
        string contentID = "";
        string name = "";
        if (component.action != null && component.action.@params != null)
        {
            location = component.action?.@params?.location;
            index = component.action.@params.index;
            contentID = component.action.@params.contentID;
            name = component.name;
        }

        MGPStatistics.SendCustomEvent(new ExposeProgramEvent()
        {
            @params = new ExposeProgramEvent.EventParams()
            {
                location = location,
                index = index.ToString(),
                programId = contentID,
                programName = name
            }
        });
    }
    /// <summary>
    /// Nothing is sent without an action and params. The two H5 jump types put the item name in
    /// urlTitle, and other types put it in programName. For those, programId falls back to
    /// contentID when it is empty.
    /// </summary>
    private void ksLogItemClickEvent(ComponentDataModel component)
    {
        if (component.action == null || component.action.@params == null)
        {
            return;
        }

        ActionParamModel param = component.action.@params;
        LegaoEvent legao = new LegaoEvent()
        {
            type = component.action.type,
            @params = new LegaoEvent.EventParams()
            {
                location = param.location,
                pageId = param.pageID,
                pageName = param.pageName,
                contentID = param.contentID,
                url = param.url,
                index = param.index,
                extra = param.extra
            }
        };
        if (component.action.type.Equals("JUMP_H5_BY_WEB_VIEW") || component.action.type.Equals("JUMP_H5_BY_OS_BROWSER"))
        {
            legao.@params.urlTitle = component.name;
        }
        else
        {
            legao.@params.programName = component.name;
            //跳转播放播放打点，programID重新赋值
            if (String.IsNullOrEmpty(legao.@params.programId))
            {
                legao.@params.programId = legao.@params.contentID;
            }
        }
        MGPStatistics.SendCustomEvent(legao);
    }
}
