/*
 * Marquee cell that shows the integer passed to SetData.
 */
using UnityEngine;
using UnityEngine.UI;

public class MarqueeItemTest : MarqueeCellBase
{
    public Text number;

    public void SetData(int i)
    {
        number.text = i.ToString();
    }

}
