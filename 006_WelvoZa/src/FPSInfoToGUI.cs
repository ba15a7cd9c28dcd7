/*
 * Shows the frame rate and screen size with immediate-mode GUI, averaging frames over windows of
 * at least _updateRateTime seconds of real time.
 */
using UnityEngine;
/// <summary>
/// 不挂载物体的显示FPS的方法
/// </summary>
public class FPSInfoToGUI : MonoBehaviour
{
    public bool IsShowFPS = true;//是否需要显示帧率状态【建议，否则会频繁刷新帧率状态】
    private float lastUpdateShowTime = 0f;
    public float _updateRateTime = 0.5f;
    private int frameCount = 0;//帧数【最好滑动平均法】
    private float finalFPS = 0f;
    public int TargetFPS = 60;

    private void Awake()
    {
        // With display off, the target frame rate is also left unchanged.
        if (!IsShowFPS)
        {
            return;
        }
        Application.targetFrameRate = TargetFPS;
    }

    void Start()
    {
        lastUpdateShowTime = Time.realtimeSinceStartup;
        frameCount = 0;
    }

    void Update()
    {
        if (!IsShowFPS)
        {
            return;
        }
        ++frameCount;
        // Example: 31 frames in 0.52 seconds give 59.62 FPS; the count then restarts from the new
        // timestamp.
        if ((Time.realtimeSinceStartup - lastUpdateShowTime) >= _updateRateTime)
        {
            finalFPS = (float)frameCount / (Time.realtimeSinceStartup - lastUpdateShowTime);
            lastUpdateShowTime = Time.realtimeSinceStartup;
            frameCount = 0;
        }
    }
    void OnGUI()
    {
        if (!IsShowFPS)
        {
            return;
        }
        GUILayout.Label("Screen.width:" + Screen.width + "Screen.height:" + Screen.height);
        var fpsStyle = new GUIStyle();
        fpsStyle.normal.background = null;     //设置背景   
        fpsStyle.normal.textColor = new Color(1f, 0.0f, 0.0f); //设置字体颜色             
        fpsStyle.alignment = TextAnchor.UpperRight;
        fpsStyle.fontSize = 20;     //字体大小
                                    //初始化label位置参数
        GUI.Label(new Rect(Screen.width - 100, 0, 100, 100), "FPS: " + string.Format("{0:f2}", finalFPS), fpsStyle);//显示的时候从左上开始
    }
}
