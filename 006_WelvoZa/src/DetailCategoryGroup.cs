using UnityEngine;
using UnityEngine.UI;

// Token: 0x02000323 RID: 803
public class DetailCategoryGroup : DynamicGroup<DetailCategoryItem, string>
{
    // Token: 0x0600115B RID: 4443 RVA: 0x000037E7 File Offset: 0x000019E7
    public DetailCategoryGroup()
    {
    }
}
