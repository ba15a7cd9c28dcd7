/*
 * Switches a header category between two visuals: OnVaulueChanged(true) shows ActiveType and hides
 * UnActiveType, and false does the opposite, so exactly one of them stays visible.
 */
using UnityEngine;
using UnityEngine.UI;

public class AppStoreHeadCategoryItem:MonoBehaviour
{
    public GameObject ActiveType;
    public GameObject UnActiveType;
    public int typeNum;

    private Toggle toggle;
    
    
    public void OnVaulueChanged(bool use)
    {
        if (use)
        {
            ActiveType.SetActive(true);
            UnActiveType.SetActive(false);
        }
        else
        {
            ActiveType.SetActive(false);
            UnActiveType.SetActive(true);
        }
    }
}
