/*
 * Shows a battery percentage as an image fill and text; 40 gives 0.4 and "40%".
 */
using UnityEngine;
using UnityEngine.UI;

public class BatteryButton : SettingsButton
{
    public Image energyImg;

    public Text energyText;

    public void SetBatteryLevel(int level)
    {
        energyImg.fillAmount = level / 100f;
        energyText.text = level + "%";
    }
}
