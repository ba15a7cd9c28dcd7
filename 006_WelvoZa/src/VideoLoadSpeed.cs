/*
 * Shows the player's download speed on the Text of the same GameObject, refreshed every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class VideoLoadSpeed : MonoBehaviour
{
    private float kbCount = 0;
    private Text SpeedText;
    private void Awake()
    {
        SpeedText = transform.GetComponent<Text>();
    }

    // Update is called once per frame
    private void Update()
    {
        SpeedText.text = FormatSpeed(MediaPlayerManager.Instance.GetDownloadSpeed());
    }
    /// <summary>
    /// 1.格式化实时码数
    /// </summary>
    /// <param name="bps"></param>
    /// <returns></returns>
    private string FormatSpeed(int bps)
    {
        // The rate is divided by 8192 (8 bits times 1024) to get KB/s, and from 1024 KB/s upwards
        // it switches to MB/s. For example, 16777216 gives 2048 KB, shown as 2.00MB/s.
        kbCount = bps / 8192f;
        if (kbCount >= 1024)
            return string.Format("{0}MB/s", (kbCount / 1024f).ToString("f2"));
        else
            return string.Format("{0}KB/s", kbCount.ToString("f2"));
    }
}
