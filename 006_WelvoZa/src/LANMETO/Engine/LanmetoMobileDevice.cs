using UnityEngine;

namespace LANMETO.Engine
{
    /// <summary>
    /// One phone platform under the Lanmeto engine: it lays out the eye views, reads the optical
    /// profile and follows the screen each frame. LanmetoManager drives it.
    /// </summary>
    public abstract class LanmetoMobileDevice
    {
        public LanmetoConfigInfo Info { get; protected set; }

        /// <summary>
        /// When set, ReadConfigInfo takes mParameter instead of the default profile.
        /// </summary>
        protected bool userDefined;
        protected LANMETOOpticalParameter_t mParameter;

        protected bool openVrRender;

        protected RenderTexture leftRenderTexture;
        protected RenderTexture rightRenderTexture;
        protected RenderTexture mainRenderTexture;

        public abstract void Init();

        public abstract void switchMode(bool isVR);

        public abstract LanmetoConfigInfo.Lenses GetEyeCenter();

        public abstract void ReadConfigInfo();

        public abstract void UpdateState();

        internal abstract void InitRenderMobile();

        internal abstract void SetRenderDataMobile();

        public abstract void CloseVrRender();

        public abstract void OpenVrRender();

        internal abstract void SetTextureIdMobile();

        public abstract void PostRender();

        internal abstract System.IntPtr RenderEventFunc();

        public abstract void setDevicesType(int iDeviceType);
    }
}
