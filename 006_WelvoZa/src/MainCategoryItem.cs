using UnityEngine;
using UnityEngine.UI;

// Token: 0x02000246 RID: 582
public class MainCategoryItem : UI_GroupButtonItem<MoreWonderfulLevelOnePageData>
{
    public Text normalNameText;

    public Text focusNameText;

    // Token: 0x0600121C RID: 4636 RVA: 0x00058EE4 File Offset: 0x000570E4
    public override void SetData(MoreWonderfulLevelOnePageData data)
    {
        base.SetData(data);
        // Both labels get the same name so switching focus never changes the words shown, only
        // which label is visible.
        this.normalNameText.text = data.name;
        this.focusNameText.text = data.name;
        this.HideHighLightBtn();
    }
}
