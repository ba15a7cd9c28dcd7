/*
 * Loads page layout data through MobileRequest and assembles it for display. getLegoPageData
 * fetches the page and flattens every non-null component into a list and an id-keyed dictionary.
 * It then sends one group request per group that has components. Each group reply merges its
 * component data into the stored models and counts down groupNum, and the success callback
 * receives the full list when the count reaches zero. The second region holds thinner wrappers,
 * one of which runs the page through PageParser to drop filtered or version-unsupported entries.
 */
using System.Collections.Generic;
using WelvoZa;
using ZalteRia;
using UnityEngine;
using System;

//代表通用乐高页面，支持租户化改造
public class MGPVRLegoApiHandler : MonoBehaviour {
	/// <summary>
	/// Static, so all handler instances share one parser.
	/// </summary>
	private static IPageParser pageParser = new PageParser();
	/// <summary>
	/// Keyed by component id so that group replies update the same objects held in legoCompList.
	/// </summary>
	private Dictionary<string, ComponentModel> legoCompDic = new Dictionary<string, ComponentModel>();

	private List<ComponentModel> legoCompList = new List<ComponentModel>();

	public void getLegoPageData(string pageId, Action<List<ComponentModel>> getLegoDataSuccess,
		Action<RestException> getLegoDataFailed) {
		// Clearing both collections and the counter lets one handler load another page.
		legoCompDic.Clear();
		legoCompList.Clear();
		groupNum = 0;
		MobileRequest.GetPageData(pageId, delegate(PageModel pageModel) {
			// Groups whose components list is null are skipped entirely: they are not counted and
			// get no group request. If no group has components, no request is made and the success
			// callback is not called.
			for (int index = 0; index < pageModel.groups.Count; index++) {
				var group = pageModel.groups[index];
				if (group.components == null) {
					continue;
				}

				// The counter is raised before this group's request is sent, so the reply
				// decrements a value that already includes its own group.
				groupNum++;
				foreach (var component in group.components) {
					if (component == null) {
						continue;
					}

					if (component.id != null) {
						// Dictionary.Add throws on a repeated component id.
						legoCompDic.Add(component.id, component);
					}

					if (component != null) {
						legoCompList.Add(component);
					}
				}

				getLegoGroupData(pageId, group.id, getLegoDataSuccess, getLegoDataFailed);
			}
		}, delegate(RestException error) { if (getLegoDataFailed != null) getLegoDataFailed(error); });
	}

	/// <summary>
	/// Reset at the start of each page load; a failed group request leaves it above zero until the
	/// next load.
	/// </summary>
	private int groupNum = 0;

	public void getLegoGroupData(string pageId, string groupId, Action<List<ComponentModel>> getLegoDataSuccess,
		Action<RestException> getLegoDataFailed) {
		// Each reply counts down groupNum, including one with no components.
		MobileRequest.GetGroupData(pageId, groupId, delegate(GroupModel groupModel) {
			groupNum--;

			// A null reply or a null component list is treated as empty.
			foreach (ComponentModel component in groupModel?.components ?? new List<ComponentModel>()) {
				// Only components already known from the page response are updated; unknown ids
				// are ignored. Data is replaced only when the reply carries at least one entry.
				// For example, page component c1 with 2 data items keeps both when its group reply
				// has empty data.
				if (component.id != null && legoCompDic.ContainsKey(component.id)) {
					ComponentModel legoComponent = legoCompDic[component.id];
					if (component.data != null && component.data.Count > 0) {
						legoComponent.data = component.data;
					}
				}
			}

			// The list passed to success is legoCompList itself, whose models now hold the merged
			// data.
			if (groupNum == 0) {
				if (getLegoDataSuccess != null) getLegoDataSuccess(legoCompList);
			}
		}, delegate(RestException error) { if (getLegoDataFailed != null) getLegoDataFailed(error); });
	}

	/// <summary>
	/// Forwards the reply or the error to whichever callback is non-null.
	/// </summary>
	public void GetLegoCompData(string pageId, string groupId, string compId, Action<ComponentModel> getCompDataSuccess,
		Action<RestException> getCompDataFailed) {
		MobileRequest.GetCompData(pageId, groupId, compId, delegate(ComponentModel compModel) {
			if (getCompDataSuccess != null) {
				getCompDataSuccess(compModel);
			}
		}, delegate(RestException error) { if (getCompDataFailed != null) getCompDataFailed(error); });
	}

	#region revise lego data

	/// <summary>
	/// Returns the coroutine from MobileRequest.GetPageData. The page goes through the non-generic
	/// ParsePage, and no failure callback is passed.
	/// </summary>
	public Coroutine getLegoDataWithPageId(string pageId, Action<PageModel> successAction) {
		return MobileRequest.GetPageData(pageId, delegate(PageModel model) {
				if (successAction != null) {
					successAction(pageParser.ParsePage(model));
				}
			}, null
		);
	}

	/// <summary>
	/// An empty error handler absorbs failures, so groupSuccessAction is the only signal and it
	/// does not fire when the request fails.
	/// </summary>
	public void getGroupData(string pageId, string groupId, Action<GroupModel> groupSuccessAction) {
		MobileRequest.GetGroupData(pageId, groupId, delegate(GroupModel model) {
			if (groupSuccessAction != null) {
				groupSuccessAction(model);
			}
		}, delegate(RestException error) { });
	}

	/// <summary>
	/// No failure callback is passed.
	/// </summary>
	public void GetCompData(string pageId, string groupId, string compId, Action<ComponentModel> compSuccessAction) {
		MobileRequest.GetCompData(pageId, groupId, compId, delegate(ComponentModel model) {
			if (compSuccessAction != null) {
				compSuccessAction(model);
			}
		}, null);
	}

	/// <summary>
	/// Parses "pageId#groupId#compId", ignoring any segments after the third. For example,
	/// "p1#g2#c3#x" gives pageId p1, groupId g2 and compId c3, while "p1#g2" throws
	/// ArgumentException.
	/// </summary>
	public void GetCompData(string location, Action<ComponentModel> compSuccessAction) {
		if (string.IsNullOrEmpty(location)) {
			throw new ArgumentException("location must be not empty");
		}

		var contents = location.Split('#');
		if (contents.Length < 3) {
			throw new ArgumentException(string.Format("Error format of location {0}, " +
			                                          "the format must be like \"{{pageId}}#{{groupId}}#{{compId}}\"", location));
		}

		var pageId = contents[0];
		var groupId = contents[1];
		var compId = contents[2];
		GetCompData(pageId, groupId, compId, compSuccessAction);
	}

	#endregion
	
}

/// <summary>
/// Copies a page model into new page, group and component models. It skips entries rejected by a
/// filter and entries whose version range excludes the current client code.
/// </summary>
public class PageParser : IPageParser {
    /// <summary>
    /// When either list is null, that filter stage passes everything.
    /// </summary>
    List<IGroupFilter> groupFilters;
    List<ICompFilter> compFilters;

    /**解析布局数据，过滤部分不支持的组件*/
    public PageModel ParsePage(PageModel pageData) {
        // This overload checks the page for null but not the page's own version, and it takes the
        // name from pageData.name.
        if (pageData == null) {
            return null;
        }

        PageModel pageElementData = new PageModel() {
            name = pageData.name,
            id = pageData.id,
            extraData = pageData.extraData,
            vrVersion = pageData.vrVersion
        };
        pageElementData.groups = ParseGroup(pageData, pageElementData);
        return pageElementData;
    }

    /// <summary>
    /// This generic overload returns default(T), which is null, when the page's version range
    /// excludes the client. It takes the name from pageData.title and does not null-check pageData.
    /// </summary>
    public T ParsePage<T>(PageModel pageData) where T : PageModel, new() {
        if (!IsSupportShow(pageData.vrVersion)) {
            LorroLin.MGPLogger.LogInfo($"ParsePage filter {pageData.id}");
            return default(T);
        }

        T pageElementData = new T() {
        	name = pageData.title,
        	id = pageData.id,
        	extraData = pageData.extraData,
            vrVersion = pageData.vrVersion
        };
        pageElementData.groups = ParseGroup(pageData, pageElementData);
        return pageElementData;
    }

    /// <summary>
    /// Group filters run before the version check. Each surviving group becomes a new GroupModel
    /// holding id, name, version and its parsed components.
    /// </summary>
    List<GroupModel> ParseGroup(PageModel page, PageModel parent) {
        if (page.groups == null) {
            return new List<GroupModel>();
        }

        List<GroupModel> groups = new List<GroupModel>();
        foreach (var group in page.groups) {
            if (FilterGroup(group)) {
                continue;
            }

            if (!IsSupportShow(group.vrVersion)) {
                LorroLin.MGPLogger.LogInfo($"ParseGroup filter {group.id}");
                continue;
            }

            GroupModel groupElementData = new GroupModel() {
                id = group.id,
                name = group.name,
                vrVersion = group.vrVersion
            };

            groupElementData.components = ParseComp(group, groupElementData);
            groups.Add(groupElementData);
        }

        return groups;
    }

    bool FilterGroup(GroupModel groupData) {
        if (groupFilters == null) {
            return false;
        }

        foreach (var filter in groupFilters) {
            if (filter.Filter(groupData)) {
                return true;
            }
        }

        return false;
    }


    List<ComponentModel> ParseComp(GroupModel group, GroupModel parent) {
        if (group == null || group.components == null) {
            return new List<ComponentModel>();
        }

        List<ComponentModel> comps = new List<ComponentModel>();
        foreach (var comp in group.components) {
            if (FilterComp(comp)) {
                continue;
            }

            if (!IsSupportShow(comp.vrVersion)) {
                continue;
            }

            // Only the listed fields are copied into the new model; every other ComponentModel
            // field keeps its default value.
            comps.Add(new ComponentModel() {
                id = comp.id,
                compStyle = comp.compStyle,
                compType = comp.compType,
                extraData = comp.extraData,
                location = comp.location,
                vomsNodeID = comp.vomsNodeID,
                name = comp.name,
                dataSource = comp.dataSource,
                searchCondition = comp.searchCondition,
                vrVersion = comp.vrVersion,
            });


        }

        return comps;
    }

    /// <summary>
    /// A component is dropped as soon as any single filter returns true.
    /// </summary>
    bool FilterComp(ComponentModel compData) {
        if (compFilters == null) {
            return false;
        }

        foreach (var filter in compFilters) {
            if (filter.Filter(compData)) {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// A null version record, or a true isAllVersion, allows display. Otherwise min and max bound
    /// the current code inclusively, and -1 means no bound on that side. For example, min 800000000
    /// with max -1 passes, while max 800000000 fails, because the current code is higher.
    /// </summary>
    bool IsSupportShow(MGVersionModel vrVersion) {
        int curVersionCode = GetCurVersionCode();
        //miss version,default to be support
        if (vrVersion == null) {
            return true;
        }

        if (Convert.ToBoolean(vrVersion.isAllVersion)) {
            return true;
        }

        if (vrVersion.min != -1 && curVersionCode < vrVersion.min) {
            return false;
        }

        if (vrVersion.max != -1 && curVersionCode > vrVersion.max)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Returns a fixed code that every version comparison in this parser uses.
    /// </summary>
    private int GetCurVersionCode() {
        return 821300400;
    }
}
