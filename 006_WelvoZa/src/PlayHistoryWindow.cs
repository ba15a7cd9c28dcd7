using UnityEngine;
using EnhancedUI.EnhancedScroller;
using IxvoRa.Logger;
using UnityEngine.UI;
using DG.Tweening;

public class HeaderData : PlayHistory
{
}

public class FooterData
{
}
