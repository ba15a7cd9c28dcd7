/*
 * Loads the navigation page through MobileRequest, then requests each of its groups separately,
 * and turns the replies into pages of at most three items keyed by page number. It hands these
 * pages to GroupdatasCallBack once every group request has come back. GetNavigation resets all
 * shared state and starts the chain. GetPageModel builds one ChannelGroupData per group and sends
 * one GetNavigationCompData request for each, while GetItemsDics tracks the group ids still
 * outstanding so that the last reply runs AnalyzeData. The IsGroup queries and IsSameGroupName
 * read the resulting ComponentData to tell a caller where a page sits within its group, and
 * GetPopWindowData separately fetches a single component from another page once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ZalteRia;
using WelvoZa;
using IxvoRa.Class;
using LorroLin;
using UnityEngine;

public class ChanelWindowBusinessManager : Singleton<ChanelWindowBusinessManager>
{
    //分组数据
    public List<ChannelGroupData> Groupdatas = new List<ChannelGroupData>();
    //拼接数据
    public Dictionary<int, Dictionary<string, List<ComponentDataModel>>> ComponentData = new Dictionary<int, Dictionary<string, List<ComponentDataModel>>>();
    //标题跳转数据
    public List<JumpChanelTitleData> ComponentJumpData = new List<JumpChanelTitleData>();

    //记录分类获取 Items的人口
    private Dictionary<string, int> GetItemsDics = new Dictionary<string, int>();
    //记录title GameObjcet
    public Dictionary<string, GameObject> TitleGroups = new Dictionary<string, GameObject>();
    //包含组下的第一个cell下的第一个组件 Id
    private List<string> needShowComponentsIds = new List<string>();

    //推荐图数据回调
    public Action<Dictionary<int, Dictionary<string, List<ComponentDataModel>>>> GroupdatasCallBack;


    //总页码
    public int totalpageNum;
    //当前页码
    public int curPageNum;
    //需要额外刷新页码
    public int needReladPageNum;
    public string currentGroupName;

    public Action<bool> Save;
    public Action doMoveLeft;
    public Action doMoveRight;
    public Action<int, bool, bool> JumpIndex;
    public Action<int> BeforeJumpIndex;
    public Action<int> JumpToIndex;
    public Action<int> JumpPageNum;
    public bool MoveDone;
    public bool isJumpToTitle;
    public float offsetHeight;

    private string pictureCachePath;
    /// <summary>
    /// Builds the path once and caches it in pictureCachePath. The folder is created on the first
    /// call, so later calls only return the string.
    /// </summary>
    public string PictureCachePath() {
        if (!String.IsNullOrEmpty(pictureCachePath)) {
            return pictureCachePath;
        }
        
        // Path.Combine keeps the trailing slash, which gives persistentDataPath +
        // "/downloadpicture/".
        pictureCachePath = Path.Combine(Application.persistentDataPath + "/", "downloadpicture/");

        if (!Directory.Exists(pictureCachePath)) {
            Directory.CreateDirectory(pictureCachePath);
        }
        return pictureCachePath;
    }

    /// <summary>
    /// Everything is cleared first because AnalyzeData appends to ComponentData and
    /// ComponentJumpData, and would otherwise mix in pages from an earlier load.
    /// </summary>
    public void  GetNavigation() {
        Groupdatas.Clear();
        needShowComponentsIds.Clear();
        ComponentData.Clear();
        ComponentJumpData.Clear();
        GetItemsDics.Clear();
        
        totalpageNum = 0;
        curPageNum = 0;
        MoveDone = true;

        // A null model and a request error both report null to GroupdatasCallBack, meaning no
        // navigation data.
        MobileRequest.GetPageData(GlobalConstant.PageID_Navigation,(PageModel model) => {
            if (model == null) {
                totalpageNum = 0;
                GroupdatasCallBack?.Invoke(null);
                MGPLogger.LogInfo("GetNavigationPageData 没有相应body");
                return;
            }
            GetPageModel(model);
        }, (error) => {
            totalpageNum = 0;
            GroupdatasCallBack?.Invoke(null);
            MGPLogger.LogInfo(error);
        });
    }

    private void GetPageModel(PageModel  model) {
        MGPLogger.LogInfo(model.groups.Count);
        if (model.groups.Count == 0) {
            totalpageNum = 0;
            GroupdatasCallBack?.Invoke(null);
            MGPLogger.LogInfo("GetNavigationPageData Groups数目为0");
            return;
        }

        for (int i = 0; i < model.groups.Count; i++) {
            // A placeholder is added first so that Groupdatas[i] exists. It is replaced at the end
            // of this loop body, and the async reply for this group writes its items through the
            // same index.
            Groupdatas.Add(new ChannelGroupData());
            ChannelGroupData chan = new ChannelGroupData();
            //分组
            bool group = false;
            for (int j = 0; j < model.groups[i].components.Count; j++) {
                //将XR特权包含的cell加入记录
                if (model.groups[i].components[j].androidVersion != null && model.groups[i].components[j].androidVersion.isAllVersion == -1) {
                    needShowComponentsIds.Add(model.groups[i].components[j].id);
                    
                }
                // Only the first LABEL-05 component names the group, using its first label's
                // title, with null turned into an empty string.
                if (model.groups[i].components[j].compStyle.Equals("LABEL-05") && group == false) {
                    group = true;
                    chan.GroupName = model.groups[i].components[j].extraDataModel.labels[0].title == null ? "" : model.groups[i].components[j].extraDataModel.labels[0].title;
                } 
            }
            // 有 LABEL-05
            if (model.groups[i].components[0].extraDataModel.labels != null) {
                chan.GroupDetails = model.groups[i].components[0].extraDataModel.labels[0].description;
            } else {
              chan.GroupDetails = string.Empty;  
            }
            chan.Items = new List<ComponentDataModel>();
            string path = model.groups[i].id;
            //记录分组获取
            if (!GetItemsDics.ContainsKey(path)) {
                GetItemsDics.Add(path, i);
            } 
            chan.id = path;
            // For example, page id P and group id G give "P#G".
            chan.location = model.id + "#" + path;
            Groupdatas[i] = chan;

            // Requests are sent inside the loop, so replies may arrive in any order; each reply
            // writes into its own GroupIndex.
            GetNavigationCompData(path, i);

        }


    }

    private void GetNavigationCompData(string path, int GroupIndex) {
        MobileRequest.GetGroupData(GlobalConstant.PageID_Navigation, path, (GroupModel model) => {
            if (model == null) {
                MGPLogger.LogInfo("GetNavigationCompData 没有相应body");
                // An empty reply still counts as finished for this group, so the remaining groups
                // can complete the load.
                GetItemsDics.Remove(path);
                if (GetItemsDics.Count == 0) {
                    GroupdatasCallBack?.Invoke(AnalyzeData(Groupdatas));
                }
                return;
            }

            foreach (ComponentModel component in model.components) {
                //过滤掉特权组件
                if (needShowComponentsIds.Contains(component.id)) {
                    continue;
                }
                if (component.data != null) {
                    for (int i = 0; i < component.data.Count; i++) {
                        //控制一个分组里只有6个cell
                        if (i >= 6) {
                            break;
                        }
                        Groupdatas[GroupIndex].Items.Add(component.data[i]);
                    }
                }
            }
            
            if (GetItemsDics.ContainsKey(path)) {
                GetItemsDics.Remove(path);
            }
            if (GetItemsDics.Count == 0) {
                GroupdatasCallBack?.Invoke(AnalyzeData(Groupdatas));
            }
        }, (error) => {
            // An error reports null at once but leaves this path in GetItemsDics, so later replies
            // from other groups never bring the count to zero.
            totalpageNum = 0;
            GroupdatasCallBack?.Invoke(null);
            MGPLogger.LogInfo(error.Body);
        });
    }

    //拼page
    private Dictionary<int, Dictionary<string, List<ComponentDataModel>>> AnalyzeData(List<ChannelGroupData> data) {
        // Groups whose GroupName is still null are dropped. j is stepped back after each removal
        // so that the next group, now shifted into slot j, is not skipped.
        for (int j = 0; j < data.Count; j++) {
            if (data[j].GroupName == null) {
                data.Remove(data[j]);
                j--;
            }
        }

        if (data.Count == 0) {
            return null;
        }

        // For example, starting at totalpageNum 0, a group with four items records title page 0,
        // stores items 0–2 under key 1 and item 3 under key 2, and leaves totalpageNum at 2; the
        // next group then starts at title page 2.
        for (int i = 0; i < data.Count; i++) {
            List<ComponentDataModel> defaultList = new List<ComponentDataModel>();
            Dictionary<string, List<ComponentDataModel>> defaultDic = new Dictionary<string, List<ComponentDataModel>>();
            List<int> indexListForTitle = new List<int>();
            for (int j = 0; j < data[i].Items.Count; j++) {
                if (j == 0) {
                    JumpChanelTitleData chanelTitleData = new JumpChanelTitleData();
                    chanelTitleData.titleName = data[i].GroupName;
                    chanelTitleData.titlePage = totalpageNum;
                    ComponentJumpData.Add(chanelTitleData);
                }

               
                //每页三个Item，需要加新的一页
                if (j % 3 == 0) {
                    if (j != 0) {
                        defaultDic.Add(data[i].GroupName, defaultList);
                        ComponentData.Add(totalpageNum, defaultDic);
                    }

                    totalpageNum++;
                    defaultList = new List<ComponentDataModel>();
                    defaultDic = new Dictionary<string, List<ComponentDataModel>>();
                }
                var element = data[i].Items[j];
                // index is the item's position within its group, not within the page, and
                // description is copied from the group.
                element.action.@params.index = j;
                element.description = data[i].GroupDetails;

                defaultList.Add(element);

                // The last item closes the final, possibly partial page; a group with no items
                // adds neither a page nor a title entry.
                if (j == data[i].Items.Count - 1) {
                    defaultDic.Add(data[i].GroupName, defaultList);
                    ComponentData.Add(totalpageNum, defaultDic);
                }
            }
        }

        return ComponentData;
    }

    //判断组和之前是否一致
    public bool IsGroupFirst(int cellNum, string groupName) {
        // cellNum is a 0-based page index, so ComponentData[cellNum] is the page before it; the
        // group starts here when that page belongs to another group.
        if(cellNum == 0 || ComponentData[cellNum] == null)
            return true; 
        
        return !ComponentData[cellNum].ContainsKey(groupName);
    }

    public bool IsGroupLast(int cellNum, string groupName) {
        // Likewise, cellNum + 2 is the key of the page after this one, and the last page always
        // ends its group.
        if(cellNum == (ComponentData.Count - 1))
            return true; 
        if(cellNum == 0)
            return false; 
      
        return !ComponentData[cellNum + 2].ContainsKey(groupName);
    }

    public bool IsGroupOne(int cellNum, string groupName) {
        // Counts the pages that carry groupName, so the result is true when the whole group fits
        // on one page, that is, three items or fewer.
        int num = 0;
        foreach (var content in ComponentData.Keys) {
            if (ComponentData[content].ContainsKey(groupName)) {
                num++;
            }
        }
        return num == 1;
    }

    public bool IsSameGroupName(int cellNum) {
        string currentPage = string.Empty;
        string nextPage = string.Empty;
        // Each page dictionary has a single key, so this loop leaves currentPage as that key; both
        // lookups apply the +1 offset of ComponentData's keys.
        foreach (var content in ComponentData[curPageNum + 1].Keys) {
            currentPage = content;
        }
        foreach (var content in ComponentData[cellNum + 1].Keys) {
            nextPage = content;
        }
        return currentPage.Equals(nextPage);
    }

    //弹窗数据
    public bool gotPopWindowData;
    public ComponentDataModel popWindowData;
    public void GetPopWindowData(Action<ComponentDataModel> success, Action<string> failed) {
        // The flag is set before the request, so any later call fails immediately even if this one
        // fails.
        if (gotPopWindowData) {
            failed?.Invoke("已经获取过弹窗数据");
            return;
        }
        gotPopWindowData = true;

        if (popWindowData != null) {
            popWindowData = null;
        }

        MobileRequest.GetPageData(GlobalConstant.PageID_PopWindow, (PageModel model) => {
            string componentID = string.Empty;
            if (model?.groups != null && model.groups.Count > 0 && model.groups[0].components != null ) {
                string groupID = model.groups[0].id;
                for (int j = 0; j < model.groups[0].components.Count; j++) {
                    // Picks the first component of the first group whose
                    // androidVersion.isAllVersion is 1, and its id is then looked up in the group
                    // data.
                    if (model.groups[0].components[j].androidVersion != null && model.groups[0].components[j].androidVersion.isAllVersion == 1)
                    {
                        componentID = model.groups[0].components[j].id;
                        break;
                    }
                }

                MobileRequest.GetGroupData(GlobalConstant.PageID_PopWindow, groupID, (GroupModel groupmodel) => {
                    if (groupmodel?.components == null || groupmodel.components.Count == 0) {
                        MGPLogger.LogInfo("PopWindow Page compoents data is null");
                        failed?.Invoke("PopWindow Page compoents data is null");
                        return;
                    }
                    for (int i = 0; i < groupmodel.components.Count; i++) {
                        if (groupmodel.components[i].id == componentID) {
                            // Only the first data entry of the matching component is used.
                            popWindowData = groupmodel.components[i].data?.Count > 0 ? groupmodel.components[i].data[0] : null;
                            break;
                        }
                    }

                    if (popWindowData == null) {
                        MGPLogger.LogInfo("PopWindow Page compoents data is null");
                        failed?.Invoke("PopWindow Page compoents data is null");
                        return;
                    }
                    success?.Invoke(popWindowData);
                }, (error) => {
                    popWindowData = null;
                    MGPLogger.LogInfo(error);
                    failed?.Invoke(error.ToString());
                });

            } else {
                popWindowData = null;
                MGPLogger.LogInfo("PopWindow Page compoents data is null");
                failed?.Invoke("PopWindow Page compoents data is null");
            }
        }, (error) => {
            popWindowData = null;
            MGPLogger.LogInfo(error);
            failed?.Invoke(error.ToString());
        });
    }



    // isLogin 是否是退出登录
    public bool isLogin;
    public bool isDeepLinkEnter;

}
