/*
 * Keeps a recenter button canvas floating in front of the headset camera and recenters the gyro
 * when the button is pressed.
 */
using LANMETO.Engine;
using UnityEngine;
using UnityEngine.UI;
public class RecenterButton : MonoBehaviour
{
    Transform head;
    Canvas renderObj;
    public Button RecenterBtn;
    ScreenOrientation startScreenOrientation;
    /// <summary>
    /// Needs an active "LanmetoCamera" to exist at start; otherwise this throws.
    /// </summary>
    void Start()
    {
        renderObj = gameObject.GetComponent<Canvas>();
        Camera cam = GameObject.Find("LanmetoCamera").GetComponent<Camera>();
        renderObj.worldCamera = cam;
        RecenterBtn.onClick.AddListener(OnRecenter);
        head = GameObject.Find("LanmetoCamera").GetComponent<Transform>();
        startScreenOrientation = Screen.orientation;
    }
    public void init()
    {

    }

    void Update()
    {
        Vector3 vec = LanmetoManager.SDK.HeadPose.Orientation.eulerAngles;
        renderObj.enabled = true;
        // The target is five units along the head's facing with pitch dropped; at 60 fps the lerp
        // factor is 0.5, closing half the gap each frame, and at 30 fps or slower it reaches 1 and
        // snaps.
        if (head != null && gameObject.activeInHierarchy)
        {
            Vector3 headEuler = new Vector3(0, head.rotation.eulerAngles.y, head.rotation.eulerAngles.z);
            Vector3 targetPos = head.transform.position + Quaternion.Euler(headEuler) * Vector3.forward * 5.0f;
            transform.position = Vector3.Lerp(transform.position, targetPos, Time.deltaTime * 30.0f);
            // Only yaw is copied, so the canvas faces the head's heading but stays upright.
            transform.rotation = Quaternion.Euler(0.0f, Quaternion.LookRotation(head.forward, head.up).eulerAngles.y, 0.0f);
        }
    }
    void OnRecenter()
    {
        Debug.LogError("RecenterButton=========click");
        var lanmetoManager = GameObject.Find("LanmetoManager");
        // Recentering happens only when an object named LanmetoManager is found.
        if (lanmetoManager != null)
        {
            LanmetoManager dosomething = lanmetoManager.GetComponent<LanmetoManager>();
            LanmetoGyroCtrl.GyroCtrl.Recenter();
        }
    }
    private void OnDestroy()
    {
        RecenterBtn.onClick.RemoveListener(OnRecenter);
    }

}
