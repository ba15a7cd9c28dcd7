/*
 * Presents rendered views on iOS through a canvas named "SuperRenderCanvas" that holds one
 * full-screen raw image and two half-screen raw images for the left and right eyes. Init finds
 * these objects by name, lays them out, shows only the main image and applies distortion settings,
 * so it must run before any other method that touches the images. UpdateState refits the layout on
 * every call and reapplies distortion only after setDevicesType has stored a new type.
 * ReadConfigInfo builds optical parameters, either defaults or the user-defined mParameter, and
 * hands them to Info.
 */
using UnityEngine;
using UnityEngine.UI;

namespace LANMETO.Engine
{
    public class LanmetoIOSDevice : LanmetoMobileDevice
    {
        /// <summary>
        /// Assigned by name lookup in Init and null until then.
        /// </summary>
        GameObject renderCanvas;
        RawImage mainRawImage;
        RawImage leftRawImage;
        RawImage rightRawImage;

        /// <summary>
        /// Set by setDevicesType and compared with m_iOldDeviceType in UpdateState to decide when
        /// distortion must be reapplied. Both start at 0, so Init applies the type-0 values unless
        /// a type was set earlier.
        /// </summary>
        int m_iDeviceType;
        int m_iOldDeviceType;
        public override void Init()
        {
            Info = new LanmetoConfigInfo();

            #region IOS切换识别

            LANMETO.SystemEvents.iOSEvent.Init();

            #endregion
            Debug.Log("AAA Screen.width " + Screen.width + ", " + Screen.height);
            // GameObject.Find returns null for a missing name, so the GetComponent calls and the
            // log line below throw if any of these canvas objects is absent.
            renderCanvas = GameObject.Find("SuperRenderCanvas");
            mainRawImage = GameObject.Find("SuperRenderCanvas_MainRawImage").GetComponent<RawImage>();
            leftRawImage = GameObject.Find("SuperRenderCanvas_LeftRawImage").GetComponent<RawImage>();
            rightRawImage = GameObject.Find("SuperRenderCanvas_RightRawImage").GetComponent<RawImage>();

            Debug.Log("AAA bind object " + renderCanvas.name + ", " + mainRawImage.name + ", " + leftRawImage.name + ", " + rightRawImage.name);
            // Layout is applied before visibility, so the main image is already sized to the
            // screen when it is shown.
            FitScreen();
            mainRawImage.gameObject.SetActive(true);
            leftRawImage.gameObject.SetActive(false);
            rightRawImage.gameObject.SetActive(false);

            setDistortionParameter(m_iDeviceType);
        }


        public override void switchMode(bool isVR)
        {
            global::LANMETOGazeHelper.SwitchVRMode(isVR);
            // Each call looks the camera up by name, so a scene without "LanmetoCamera" makes this
            // throw.
            Camera cam = GameObject.Find("LanmetoCamera").GetComponent<Camera>();
            // VR shows the two eye images and hides the full-screen one; in both branches clearing
            // targetTexture makes the camera render straight to the screen.
            if (isVR)
            {
                mainRawImage.gameObject.SetActive(false);
                leftRawImage.gameObject.SetActive(true);
                rightRawImage.gameObject.SetActive(true);
                cam.targetTexture = null;
            }
            else
            {
                // Outside VR all three images are hidden.
                mainRawImage.gameObject.SetActive(false);
                leftRawImage.gameObject.SetActive(false);
                rightRawImage.gameObject.SetActive(false);
                cam.targetTexture = null;
            }
        }

        /// <summary>
        /// Sizes the canvas and images from the Screen dimensions and centres each eye image in its
        /// half. For a screen 2436 wide, each eye image is 1218 wide and sits at x = -609 or +609
        /// from the centre.
        /// </summary>
        void FitScreen()
        {
            renderCanvas.GetComponent<RectTransform>().sizeDelta = new Vector2(Screen.width, Screen.height);
            mainRawImage.rectTransform.sizeDelta = new Vector2(Screen.width, Screen.height);
            leftRawImage.rectTransform.sizeDelta = new Vector2(Screen.width / 2f, Screen.height);
            rightRawImage.rectTransform.sizeDelta = new Vector2(Screen.width / 2f, Screen.height);

            mainRawImage.rectTransform.localPosition = new Vector3(0, 0, 0);
            leftRawImage.rectTransform.localPosition = new Vector3(-Screen.width / 4f, 0, 0);
            rightRawImage.rectTransform.localPosition = new Vector3(Screen.width / 4f, 0, 0);
            // Screens wider than 2200 pixels get a shifted, enlarged uvRect on each eye image;
            // narrower screens show the whole texture unscaled.
            if (Screen.width > 2200)
            {
                leftRawImage.uvRect = new Rect(-0.11f, -0.02f, 1.1f, 1.1f);
                rightRawImage.uvRect = new Rect(0.01f, -0.02f, 1.1f, 1.1f);
            }
            else
            {
                leftRawImage.uvRect = new Rect(0, 0, 1f, 1f);
                rightRawImage.uvRect = new Rect(0, 0, 1f, 1f);
            }
        }

        /// <summary>
        /// 查看MobileIOS 眼镜中心点数据
        /// </summary>
        /// <returns></returns>
        public override LanmetoConfigInfo.Lenses GetEyeCenter()
        {
            // Delegates to Info, whose lens data is set by ReadConfigInfo.
            return Info.GetEyeCenter();
        }


        Quaternion srcQuaternion = Quaternion.identity;

        public override void ReadConfigInfo()
        {
            LANMETOOpticalParameter_t opticalParam = new LANMETOOpticalParameter_t();

            // Without user-defined parameters a fixed default set is built: a 60-degree fov on
            // every side, 0.063 separation and 0.045 screen distance. Only the first two of the
            // sixteen coefficients per colour are set.
            if (!userDefined)
            {
                opticalParam.fov_left = 60f;
                opticalParam.fov_right = 60f;
                opticalParam.fov_top = 60f;
                opticalParam.fov_bottom = 60f;
                opticalParam.bottomOffset = 0f;
                opticalParam.separation = 0.063f;
                opticalParam.screenDistance = 0.045f;
                opticalParam.renderType = 0;	//RenderNormal 

                opticalParam.red_coff = new float[16];
                opticalParam.blue_coff = new float[16];
                opticalParam.green_coff = new float[16];

                opticalParam.red_coff[0] = 0.3f;
                opticalParam.red_coff[1] = 0.35f;

                opticalParam.blue_coff[0] = 0.3f;
                opticalParam.blue_coff[1] = 0.35f;

                opticalParam.green_coff[0] = 0.3f;
                opticalParam.green_coff[1] = 0.35f;
            }
            else
            {
                opticalParam = mParameter;
            }
            // Both the physical and the pixel sizes receive the Screen pixel dimensions,
            // overwriting whatever the chosen parameters held.
            opticalParam.screen_width_physics = UnityEngine.Screen.width;
            opticalParam.screen_height_physics = UnityEngine.Screen.height;

            opticalParam.screen_width_pixels = UnityEngine.Screen.width;
            opticalParam.screen_height_pixels = UnityEngine.Screen.height;

            // Passed as a newly allocated four-element array.
            float[] mosic = new float[4];
            Info.setParamter(opticalParam, mosic);
        }

        public override void UpdateState()
        {
            // FitScreen runs on every call, so the layout follows orientation and resolution
            // changes.
            SimpleCheckOrientation();
            // Distortion is pushed only when the type changed since the last apply, which avoids
            // writing to the material every frame.
            if (m_iDeviceType != m_iOldDeviceType)
            {
                setDistortionParameter(m_iDeviceType);
                m_iOldDeviceType = m_iDeviceType;
            }
        }


        internal override void InitRenderMobile()
        {

        }

        internal override void SetRenderDataMobile()
        {
        }

        void SetProjectionMatrixUnity(Matrix4x4 leftProjection, Matrix4x4 rightProjection)
        {
        }

        void SetSrcQuaternionUnity(Quaternion quaternion, long timestamp)
        {
        }

        /// <summary>
        /// Only clears the inherited openVrRender flag; image and camera state are left as they
        /// are.
        /// </summary>
        public override void CloseVrRender()
        {
            openVrRender = false;
        }

        public override void OpenVrRender()
        {
            openVrRender = true;
        }

        internal override void SetTextureIdMobile()
        {
            // Binds the inherited render textures to the raw images. An image shows its texture
            // only while switchMode or Init leaves it active.
            leftRawImage.texture = leftRenderTexture;
            rightRawImage.texture = rightRenderTexture;
            mainRawImage.texture = mainRenderTexture;
        }

        public override void PostRender()
        {

        }

        internal override System.IntPtr RenderEventFunc()
        {
            // Returns a zero pointer.
            return ((System.IntPtr)0);
        }
        /// <summary>
        /// 在BvrIOSDevice.UpdateState方法中每帧执行，适配屏幕方向
        /// </summary>
        void SimpleCheckOrientation()
        {
            // Refits the layout and rechecks the center line unconditionally, with no gravity
            // test.
            FitScreen();

            LanmetoManager.SDK.CheckOrientaionCenterLine();
        }

        void CheckOrientation()
        {
            // Acts only when the device is not lying flat, that is when |gravity.z| is at most
            // 0.9. Each of the four branches, chosen by whether x or y gravity dominates and by
            // its sign, performs the same refit and center-line check.
            if (Mathf.Abs(Input.gyro.gravity.z) <= 0.9)
            {
                if (Mathf.Abs(Input.gyro.gravity.x) > Mathf.Abs(Input.gyro.gravity.y))
                {
                    if (Input.gyro.gravity.x > 0)
                    {
                        FitScreen();

                        LanmetoManager.SDK.CheckOrientaionCenterLine();
                    }
                    else
                    {
                        FitScreen();

                        LanmetoManager.SDK.CheckOrientaionCenterLine();
                    }
                }
                else
                {
                    //设备竖过来
                    if (Input.gyro.gravity.y > 0)
                    {
                        FitScreen();

                        LanmetoManager.SDK.CheckOrientaionCenterLine();
                    }
                    else
                    {

                        FitScreen();

                        LanmetoManager.SDK.CheckOrientaionCenterLine();
                    }
                }
            }
        }
        void setDistortionParameter(int iDevice)
        {
            Debug.Log("lanmetoIOSDevice set devices type:" + iDevice);
            // Type 0 gets one pair of _b1 and _b2 values and any other type gets the other pair;
            // only the right image's material is written.
            if (iDevice == 0)
            {
                rightRawImage.material.SetFloat("_b1", -0.068f);
                rightRawImage.material.SetFloat("_b2", 0.32f);

            }
            else
            {
               rightRawImage.material.SetFloat("_b1", 0.3f);
               rightRawImage.material.SetFloat("_b2", 0.92f);
            }
        }

        public override void setDevicesType(int iDeviceType)
        {
            Debug.Log("brvIOSDevice set device type:" + iDeviceType);
            // Only stores the type; UpdateState applies it on its next call.
            m_iDeviceType = iDeviceType;
        }


    }
}
