// Stand-in for the NOLO VR SDK (namespace NOLO): no controller is ever connected, so the C1 controller
// reports a resting pose, a centred touchpad and no button presses; the input module, raycaster and pointer
// are components that hold their enabled/active state and never reach a device.
using UnityEngine;

namespace NOLO
{
    public enum NoloC1ButtonID { Trigger = 0, Back = 1, TouchPad = 2, System = 3, SystemLongPress = 4, VolumeUp = 5, VolumeDown = 6 }

    public struct Nolo_Transform
    {
        public Vector3 pos;
        public Quaternion rot;
        public Vector3 vecVelocity;
        public Vector3 vecAngularVelocity;
    }

    public class NoloVR_Controller
    {
        private static readonly NoloVR_Controller instance = new NoloVR_Controller();
        public static NoloVR_Controller GetInstance => instance;

        public Nolo_Transform GetPose() => new Nolo_Transform { pos = Vector3.zero, rot = Quaternion.identity };
        public Vector2 GetNoloC1TouchpadAxis() => Vector2.zero;
        public bool GetNoloC1ButtonDown(NoloC1ButtonID button) => false;
        public bool GetNoloC1ButtonUp(NoloC1ButtonID button) => false;
        public bool GetNoloC1ButtonPressed(NoloC1ButtonID button) => false;
        public bool GetNoloC1TouchPressed() => false;
        public bool GetNoloC1TouchDown() => false;
        public bool GetNoloC1TouchUp() => false;
    }

    public class NoloVR_AndroidPlayform
    {
        private static readonly NoloVR_AndroidPlayform instance = new NoloVR_AndroidPlayform();
        public static NoloVR_AndroidPlayform GetInstance => instance;
        public bool IsConnected_C1() => false;
    }

    public class NoloVR_InputModule : MonoBehaviour
    {
        public bool IsClickEmpty() => false;
    }

    public class NoloVR_GraphicRaycaster : MonoBehaviour { }

    public class NoloVR_SimplePointer : MonoBehaviour
    {
        public bool IsActive { get; private set; }
        public void PointerActivate(bool active) => IsActive = active;
    }
}
