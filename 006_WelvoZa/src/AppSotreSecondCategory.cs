/*
 * Dynamic group creating one AppStoreCategoryItem per AppSotreLevelTwoPageData entry.
 */
using UnityEngine;
using cool.jalrenor.vrplayer.Jalrizo.Network.GetReqTest;

public class AppSotreSecondCategory : DynamicGroup<AppStoreCategoryItem, AppSotreLevelTwoPageData>
{

}
