/*
 * Marker types: HeaderData is a PlayHistory used as a section header row, and FooterData has no
 * members.
 */
using UnityEngine;
using EnhancedUI.EnhancedScroller;
using UnityEngine.UI;
using DG.Tweening;

public class HeaderData : PlayHistory
{
}

public class FooterData
{
}
