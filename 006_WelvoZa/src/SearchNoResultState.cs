/*
 * Marker search state for the no-result case, adding nothing to SearchState.
 */
using UnityEngine;
using UnityEngine.UI;

public class SearchNoResultState : SearchState
{
    //无结果状态
}
