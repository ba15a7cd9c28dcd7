using MGVRCore.UI;
using MGVRCore.Collections;
using WelvoZa;
using DG.Tweening;
using CyriNia;
using MGVR.UI;
using MGVRCore.Config;
using MGVRCore.Core;
using MGVRCore.Feature.TransitionEffect;
using VelbebexTv;
using UnityEngine;
using UnityEngine.UI;
using MGPStatistics;
using LorroLin;
using MGVRCore.MultiLanguageCore;
using UnityEngine.EventSystems;
using MGVRCore.Res;
using Newtonsoft.Json;
using VelbebexTv.ModularDataModel;
using LitJson;


/// <summary>
/// Carries no fields or behavior.
/// </summary>
public class MoreFilterDatas
{
}
