using UnityEngine;

namespace LANMETO.Engine
{
    /// <summary>
    /// Turns the head of the VR rig with the phone's gyroscope and keeps the head pose of the
    /// manager up to date. Recenter makes the current heading the forward direction.
    /// </summary>
    public class LanmetoGyroCtrl : MonoBehaviour
    {
        private static LanmetoGyroCtrl gyroCtrl;

        /// <summary>
        /// The scene's head; when the scene has none, a "Head" is made under the manager.
        /// </summary>
        public static LanmetoGyroCtrl GyroCtrl
        {
            get
            {
                if (gyroCtrl == null)
                {
                    gyroCtrl = FindObjectOfType<LanmetoGyroCtrl>();
                }
                if (gyroCtrl == null)
                {
                    GameObject head = new GameObject("Head");
                    head.transform.SetParent(LanmetoManager.SDK.transform, false);
                    gyroCtrl = head.AddComponent<LanmetoGyroCtrl>();
                }
                return gyroCtrl;
            }
        }

        /// <summary>
        /// Yaw, in degrees, taken off the gyro heading so that the last recentred heading is
        /// forward.
        /// </summary>
        private float yawOffset;

        private void Awake()
        {
            if (gyroCtrl == null)
            {
                gyroCtrl = this;
            }
            Input.gyro.enabled = true;
        }

        private void Update()
        {
            transform.localRotation = Quaternion.Euler(0f, -yawOffset, 0f) * GyroRotation();
            LanmetoManager.SDK.HeadPose.Set(transform.position, transform.rotation);
        }

        private void OnDestroy()
        {
            if (gyroCtrl == this)
            {
                gyroCtrl = null;
            }
        }

        public void Recenter()
        {
            yawOffset = GyroRotation().eulerAngles.y;
            transform.localRotation = Quaternion.Euler(0f, -yawOffset, 0f) * GyroRotation();
        }

        /// <summary>
        /// The gyro attitude is right-handed with z up; Unity is left-handed with y up.
        /// </summary>
        private static Quaternion GyroRotation()
        {
            Quaternion attitude = Input.gyro.attitude;
            return Quaternion.Euler(90f, 0f, 0f) * new Quaternion(attitude.x, attitude.y, -attitude.z, -attitude.w);
        }
    }
}
