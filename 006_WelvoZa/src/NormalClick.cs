/*
 * A BaseClick variant that adds one Graphic reference, TargetGraphics.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class NormalClick : BaseClick
{
    public Graphic TargetGraphics;

}
