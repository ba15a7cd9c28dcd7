/*
 * Holds a title name and a page id.
 */
using UnityEngine;

public class MoreFilterHeadPageData
{
    public string name; //标题名
    public string pageId;
}
