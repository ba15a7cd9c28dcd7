using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Payitem : MonoBehaviour
{
    public List<Sprite> icons;
    public Image icon;
    public Image background;
    public Sprite iconsBack;

    // Start is called before the first frame update
    void Start() { }

    // Update is called once per frame
    void Update() { }

    /// <summary>
    /// 设置对应支付类型的图片
    /// </summary>
    /// <param name="payType"></param>
    public void SetIcon(string payType)
    {
        // The cases match the payment display names from the bid list; any other name leaves the
        // icon empty.
        switch (payType)
        {
            case "支付宝支付":
                icon.sprite = icons[0];
                break;
            case "微信支付":
                icon.sprite = icons[1];
                break;
            case "话费支付":
                icon.sprite = icons[2];
                break;
            default:
                icon.sprite = null;
                break;
        }
        // Clears the end background so a reused item does not keep it; SetEnd sets it again for
        // the last row.
        background.sprite = null;
    }

    public void SetEnd()
    {
        background.sprite = iconsBack;
    }
}
