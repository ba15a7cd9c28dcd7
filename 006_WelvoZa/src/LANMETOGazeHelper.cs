/*
 * Static helpers that switch the headset view on or off as one unit and read the current gaze and
 * touch input. SwitchVRMode shows or hides the gaze ring and recenter button, then swaps which
 * input module drives the event system, then swaps which camera renders. Every part is looked up
 * by hierarchy path or object name at call time, so each step depends on the scene keeping those
 * names. The only state kept between calls is the cached gaze input module used by IsClickEmpty.
 */
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;
using LANMETO.Engine;

public class LANMETOGazeHelper : MonoBehaviour
{
    /// <summary>
    /// Filled on the first IsClickEmpty call and reused afterwards.
    /// </summary>
    static VlaStandaloneInputModule inputModule=null;
    public static void SwitchVRMode(bool isShow)
    {
        ShowGazeAndRecenterButton(isShow);
        ShowVlaStandloneInputModule(isShow);
        ShowLANMETOCamera(isShow);
    }
    /// <summary>
    /// 获取瞳孔或者水晶光标位置
    /// </summary>
    public static Transform GetHeadTransform()
    {
        // Throws if no active object named "LanmetoCamera" exists, because Find returns null for
        // missing or inactive objects.
        return GameObject.Find("LanmetoCamera").GetComponent<Transform>();
    }
    /// <summary>
    /// 是否未命中物体
    /// </summary>
    public static bool IsClickEmpty()
    {
        // The first call needs a VlaStandaloneInputModule somewhere in the scene; later calls use
        // the cached one.
        if(inputModule==null)
        {
            inputModule = FindObjectOfType<VlaStandaloneInputModule>();
            
        }
        return inputModule.GetCurrentFocusedGameObject() == null;
    }
    /// <summary>
    /// 确认单击
    /// </summary>
    public static bool IsConfirmClick()
    {
        // Only the first touch is checked, and it counts as a confirm only on the frame it lifts
        // off, so a finger that is still held returns false.
        if (Input.touchCount <= 0)
        {
            return false;
        }
        return Input.GetTouch(0).phase == TouchPhase.Ended;
    }
    /// <summary>
    /// 是否滑动屏幕
    /// </summary>
    public static bool IsMoved()
    {
        if (Input.touchCount <= 0)
        {
            return false;
        }
        return Input.GetTouch(0).phase == TouchPhase.Moved;
    }
    public static void ShowGazeAndRecenterButton(bool isShow)
    {
        ShowGaze(isShow);
        ShowRecenterBtn(isShow);
    }
    /// <summary>
    /// 隐藏视线
    /// </summary>
    public static void ShowGaze(bool isShow)
    {

        // Does nothing unless both the ring image and its canvas are found; they are looked up
        // under the head transform so an inactive canvas can still be reached.
        GameObject gazeHead = GameObject.Find("LanmetoManager/Head");
        Transform gazeCanvasT = gazeHead != null ? gazeHead.transform.Find("Canvas") : null;
        Transform gazeImgT = gazeCanvasT != null ? gazeCanvasT.Find("GUiRing/Image") : null;
        GameObject gazeImg = gazeImgT != null ? gazeImgT.gameObject : null;
        GameObject gazeEmpty = gazeCanvasT != null ? gazeCanvasT.gameObject : null;
        if (gazeImg!=null && gazeEmpty!=null)
        {
            // Hiding both deactivates the canvas and makes the ring image fully transparent, so
            // the ring stays invisible even if the canvas is turned back on.
            if (isShow)
            {
                gazeEmpty.SetActive(true);
                gazeImg.GetComponent<Image>().color = new Color(1, 1, 1, 1);
            }
            else
            {
                gazeEmpty.SetActive(false);
                gazeImg.GetComponent<Image>().color = new Color(1, 1, 1, 0);
            }
        }
    }
    /// <summary>
    /// 隐藏复位按钮
    /// </summary>
    public static void ShowRecenterBtn(bool isShow)
    {
        GameObject recenterBtn = GameObject.Find("RecenterCanvasPoint/Button");
        if (recenterBtn != null)
        {
            // Only the image alpha changes; the button object itself stays active.
            if (isShow)
            {
                recenterBtn.GetComponent<Button>().GetComponent<Image>().color = new Color(1, 1, 1, 1);
            }
            else
            {
                recenterBtn.GetComponent<Button>().GetComponent<Image>().color = new Color(1, 1, 1, 0);
            }
        }
    }
    private static void ShowLANMETOCamera(bool isShow)
    {
        // The headset camera path must exist, while the ordinary camera under CameraController is
        // optional and is left alone when absent; when present it gets the opposite enabled state.
        Camera lanmetoCamera = GameObject.Find("LanmetoManager/Head/LanmetoCamera").GetComponent<Camera>();
        GameObject notLanmetoCameraGo = GameObject.Find("CameraController/Camera");
        Camera notLanmetoCamera = null;
        if (notLanmetoCameraGo != null)
        {
            notLanmetoCamera = notLanmetoCameraGo.GetComponent<Camera>();
        }
        if (isShow)
        {
            lanmetoCamera.enabled = true;
            if (notLanmetoCamera)
            {
                notLanmetoCamera.enabled = false;
            }
        }
        else
        {
            lanmetoCamera.enabled = false;
            if (notLanmetoCamera)
            {
                notLanmetoCamera.enabled = true;
            }
        }
    }
    /// <summary>
    /// 切换点击方式
    /// </summary>
    public static void ShowVlaStandloneInputModule(bool isShow)
     {
        GameObject eventSystem = GameObject.Find("LanmetoManager/EventSystem");
        if (eventSystem != null)
        {
            //解决UGUI自带单击事件标题切换
            eventSystem.SetActive(false);
            // The event system is deactivated here and reactivated inside the next call, so the
            // input module swap happens across a disable and enable of the whole object.
            EnableStandloneInputModule(isShow, eventSystem);
        }           
    }
    private static void EnableStandloneInputModule(bool isShow, GameObject eventGameObj)
    {
        eventGameObj.SetActive(true);
        // Both modules must be on the same object; exactly one is left enabled, and the gaze is
        // recentered in either direction.
        if (isShow)
        {
            eventGameObj.GetComponent<VlaStandaloneInputModule>().enabled = true;
            eventGameObj.GetComponent<StandaloneInputModule>().enabled = false;
            //激活组件时复位视线
            LanmetoGyroCtrl.GyroCtrl.Recenter();
        }
        else
        {
            eventGameObj.GetComponent<VlaStandaloneInputModule>().enabled = false;
            eventGameObj.GetComponent<StandaloneInputModule>().enabled = true;
            //激活组件时复位视线
            LanmetoGyroCtrl.GyroCtrl.Recenter();
        }
    }
}
