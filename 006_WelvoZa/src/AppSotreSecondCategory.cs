using UnityEngine;

/// <summary>
/// A runtime-built group of second-level store category tabs.
/// </summary>
public class AppSotreSecondCategory : DynamicGroup<AppStoreCategoryItem, AppSotreLevelTwoPageData>
{

}
