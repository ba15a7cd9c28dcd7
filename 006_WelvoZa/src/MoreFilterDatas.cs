/*
 * Declares MoreFilterDatas, an empty class with no fields or methods.
 */
using WelvoZa;
using DG.Tweening;
using CyriNia;
using UnityEngine;
using UnityEngine.UI;
using LorroLin;
using UnityEngine.EventSystems;
using Newtonsoft.Json;
using LitJson;


public class MoreFilterDatas
{
}
