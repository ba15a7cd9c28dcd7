using System;
using LANMETO.utils;
using UnityEngine;

namespace LANMETO.Engine
{
    /// <summary>
    /// Holds the VR view state of the app: whether the split-eye VR mode is on, the head pose that
    /// the gyro rig sets and the screen orientation to bring back when VR mode ends. SDK returns the
    /// scene's manager, or makes one when the scene has none.
    /// </summary>
    public class LanmetoManager : MonoBehaviour
    {
        public enum Eye
        {
            Left,
            Right,
        }

        private static LanmetoManager sdk;

        public static LanmetoManager SDK
        {
            get
            {
                if (sdk == null)
                {
                    sdk = FindObjectOfType<LanmetoManager>();
                }
                if (sdk == null)
                {
                    sdk = new GameObject("LanmetoManager").AddComponent<LanmetoManager>();
                }
                return sdk;
            }
        }

        /// <summary>
        /// Raised after every SwitchMode with the new mode.
        /// </summary>
        public event Action<bool> OnVrModeChangeDelegate;

        private bool isVRMode;

        public bool IsVRMode
        {
            get { return isVRMode; }
        }

        private readonly MutablePose3D headPose = new MutablePose3D();

        /// <summary>
        /// Pose of the head in the world, set each frame by LanmetoGyroCtrl.
        /// </summary>
        public MutablePose3D HeadPose
        {
            get { return headPose; }
        }

        /// <summary>
        /// The line between the two eye views; shown only in VR mode on a landscape screen.
        /// </summary>
        public GameObject centerLine;

        private ScreenOrientation screenOrientation;

        /// <summary>
        /// Only phones have a device part; the iOS one lays out the eye views itself.
        /// </summary>
        private LanmetoMobileDevice device;

        private void Awake()
        {
            if (sdk == null)
            {
                sdk = this;
            }
            screenOrientation = Screen.orientation;
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                device = new LanmetoIOSDevice();
                device.Init();
                device.ReadConfigInfo();
            }
        }

        private void Update()
        {
            if (device != null)
            {
                device.UpdateState();
            }
        }

        private void OnDestroy()
        {
            if (sdk == this)
            {
                sdk = null;
            }
        }

        /// <summary>
        /// Turns the VR view on or off and tells every listener of OnVrModeChangeDelegate.
        /// </summary>
        public void SwitchMode(bool isVR)
        {
            LanmetoLog.Log("SwitchMode " + isVR);
            isVRMode = isVR;
            if (device != null)
            {
                device.switchMode(isVR);
                if (isVR)
                {
                    device.OpenVrRender();
                }
                else
                {
                    device.CloseVrRender();
                }
            }
            CheckOrientaionCenterLine();
            if (OnVrModeChangeDelegate != null)
            {
                OnVrModeChangeDelegate(isVR);
            }
        }

        /// <summary>
        /// Makes the current heading the forward direction.
        /// </summary>
        public void ReCenter()
        {
            LanmetoGyroCtrl.GyroCtrl.Recenter();
        }

        /// <summary>
        /// Keeps the orientation the screen had when VR mode was asked for.
        /// </summary>
        public void ObserveCurrentScreenOrientation(ScreenOrientation orientation)
        {
            screenOrientation = orientation;
        }

        public ScreenOrientation GetScreenOrientation()
        {
            return screenOrientation;
        }

        public void CheckOrientaionCenterLine()
        {
            if (centerLine != null)
            {
                centerLine.SetActive(isVRMode && Screen.width > Screen.height);
            }
        }
    }
}
