using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Local movie group.
/// 点播主页左侧的菜单分类Group
/// </summary>

[RequireComponent (typeof (VerticalLayoutGroup))]
public class LocalMovieGroup:UI_GroupBtnControl<LocalMovieItem,LocalMovieType>
{
}
