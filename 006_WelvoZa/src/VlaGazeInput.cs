/*
 * A dwell timer for gaze selection in VR mode. StartGazeTimer arms the timer and ClearGazeTimer
 * disarms it. While armed, Update adds up frame time, fills the ring image, and sets IsGazeClick
 * once the time passes GAZE_TIME. Other code polls that flag. A VR mode change shows or hides
 * uiObject and clears the timer. The handler is added in Start and removed in OnDestroy.
 */
using LANMETO.Engine;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Attach this script to manager who needs the gaze
/// </summary>
public class VlaGazeInput : MonoBehaviour
{	
	public float GAZE_TIME = 3f;
	private float currentGazeTime = 0f;	
	private bool isGazeClick = false;
    public bool IsGazeClick
    {
        get{return isGazeClick;}
    }

	private bool isStartGazeTimer = false;

    public GameObject uiObject;
    //图片进度使用
    public GameObject uiRing;
	private Image ringImage;
	private float precent;

	private void Start()
	{
		if(LanmetoManager.SDK.IsVRMode)
			uiObject?.SetActive(true);	
		else
			uiObject?.SetActive(false);
		
		LanmetoManager.SDK.OnVrModeChangeDelegate += SDK_OnVrModeChangeDelegate;
		
		if(uiRing != null)
			ringImage = uiRing?.GetComponent<Image>();
	}

	private void SDK_OnVrModeChangeDelegate(bool isVrMode)
	{
		ClearGazeTimer();
		if(isVrMode)
			uiObject?.SetActive(true);
		else
			uiObject?.SetActive(false);
	}

	private void OnDestroy()
	{
		LanmetoManager.SDK.OnVrModeChangeDelegate -= SDK_OnVrModeChangeDelegate;
	}

	public void Update()
	{
		if(!isStartGazeTimer)
			return;

		currentGazeTime += Time.deltaTime;
		//3秒看事件
		precent = currentGazeTime / GAZE_TIME ;

		// The comparison is strict, so the flag is set only once the time passes GAZE_TIME, not
		// when it equals it.
		if (currentGazeTime > GAZE_TIME)
		{
			isGazeClick = true;
		}
		if(ringImage != null)
			ringImage.fillAmount = precent;
	}
	/// <summary>
	/// 开始注视
	/// </summary>
	public void StartGazeTimer()
	{
        // Outside VR mode the timer is not armed, but the ring is still reset below.
        if (LanmetoManager.SDK.IsVRMode)
        {
			isGazeClick = false;
			isStartGazeTimer = true;
			currentGazeTime = 0f;
		}
		precent = 0f;
		if (ringImage != null)
			ringImage.fillAmount = precent;
	}
	/// <summary>
	/// 清除注视
	/// </summary>
	public void ClearGazeTimer()
	{
		isGazeClick =false;
		isStartGazeTimer = false;
		currentGazeTime = 0f;
		precent = 0f;
		if (ringImage != null)
			ringImage.fillAmount = precent;
	}
}
