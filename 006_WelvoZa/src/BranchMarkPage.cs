/*
 * Plain containers for one page of entries: paging totals plus items with app name, id and
 * landscape image.
 */
using System.Collections.Generic;
using UnityEngine;
public class BranchMarkPage
{
    public int totalPage;
    public int totalCount;
    public List<BranchMarkItem> branchMarkItems = new List<BranchMarkItem>();

}
public class BranchMarkItem
{
    public string appname;
    public string appid;
    public string lowResolutionH;

}
