using UnityEngine;

// Token: 0x020002C9 RID: 713
public class HeadCategoryGroup : DynamicGroup<HeadCategoryItem, MoreWonderfulLevelTwoPageData>
{
    // Token: 0x06000F7B RID: 3963 RVA: 0x000037E7 File Offset: 0x000019E7
    public HeadCategoryGroup()
    {
    }
}
