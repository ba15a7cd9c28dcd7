// Stand-in for the Unity engine: Input holds the keys, buttons, touches, axes and gyroscope a run or a
// test sets (default: nothing pressed); GetKeyDown/Up hold for the frame in which the change was made.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        A = 97, B = 98, C = 99, D = 100, O = 111, S = 115,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325, JoystickButton0 = 330,
    }

    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }
    public enum TouchType { Direct = 0, Indirect = 1, Stylus = 2 }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 rawPosition { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
        public TouchType type { get; set; }
        public float pressure { get; set; }
    }

    public class Gyroscope
    {
        public bool enabled { get; set; }
        public Quaternion attitude { get; set; } = Quaternion.identity;
        public Vector3 gravity { get; set; } = new Vector3(0f, -1f, 0f);
        public Vector3 rotationRate { get; set; }
        public Vector3 rotationRateUnbiased { get; set; }
        public Vector3 userAcceleration { get; set; }
        public float updateInterval { get; set; } = 1f / 60f;
    }

    public static class Input
    {
        private static readonly Dictionary<KeyCode, (bool held, int frame)> keys = new Dictionary<KeyCode, (bool, int)>();
        private static readonly Dictionary<int, (bool held, int frame)> buttons = new Dictionary<int, (bool, int)>();
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        private static Touch[] touchList = Array.Empty<Touch>();

        public static Gyroscope gyro { get; } = new Gyroscope();
        public static Vector3 mousePosition { get; set; }
        public static Vector3 acceleration { get; set; }
        public static bool touchSupported { get; set; }
        public static bool multiTouchEnabled { get; set; } = true;
        public static Touch[] touches => touchList.ToArray();
        public static int touchCount => touchList.Length;
        public static Touch GetTouch(int index) => touchList[index];
        public static bool anyKey => keys.Values.Any(k => k.held) || buttons.Values.Any(b => b.held);
        public static bool anyKeyDown => keys.Values.Any(k => k.held && k.frame == Time.frameCount) || buttons.Values.Any(b => b.held && b.frame == Time.frameCount);

        public static bool GetKey(KeyCode key) => keys.TryGetValue(key, out var k) && k.held;
        public static bool GetKeyDown(KeyCode key) => keys.TryGetValue(key, out var k) && k.held && k.frame == Time.frameCount;
        public static bool GetKeyUp(KeyCode key) => keys.TryGetValue(key, out var k) && !k.held && k.frame == Time.frameCount;
        public static bool GetKey(string name) => GetKey(KeyByName(name));
        public static bool GetKeyDown(string name) => GetKeyDown(KeyByName(name));
        public static bool GetKeyUp(string name) => GetKeyUp(KeyByName(name));
        public static bool GetMouseButton(int button) => buttons.TryGetValue(button, out var b) && b.held;
        public static bool GetMouseButtonDown(int button) => buttons.TryGetValue(button, out var b) && b.held && b.frame == Time.frameCount;
        public static bool GetMouseButtonUp(int button) => buttons.TryGetValue(button, out var b) && !b.held && b.frame == Time.frameCount;
        /// <summary>
        /// An axis that was never set gives 0 here. Unity throws an ArgumentException for an axis
        /// that is not set up in the Input Manager.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;
        /// <summary>
        /// This gives the same value as GetAxis. In Unity, GetAxis can be smoothed over frames and
        /// GetAxisRaw is not.
        /// </summary>
        public static float GetAxisRaw(string axisName) => GetAxis(axisName);
        /// <summary>
        /// This reads the axis value set under the button's name. Unity reads the virtual button's
        /// own held state.
        /// </summary>
        public static bool GetButton(string buttonName) => GetAxis(buttonName) != 0f;

        /// <summary>
        /// A name that parses to no KeyCode becomes None, so every key query on it is false. Unity
        /// throws an ArgumentException for an unknown key name.
        /// </summary>
        private static KeyCode KeyByName(string name) =>
            Enum.TryParse(name?.Replace(" ", ""), true, out KeyCode k) ? k : KeyCode.None;

        // Set by the host or a test: the change counts as this frame's down or up.
        public static void SetKey(KeyCode key, bool pressed) => keys[key] = (pressed, Time.frameCount);
        public static void SetMouseButton(int button, bool pressed) => buttons[button] = (pressed, Time.frameCount);
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
        public static void SetTouches(params Touch[] current) => touchList = current ?? Array.Empty<Touch>();
    }

    public enum ScreenOrientation
    {
        Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        /// <summary>
        /// The size stays 1920 by 1080 until SetResolution is called. Unity reports the real window
        /// size.
        /// </summary>
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static bool fullScreen { get; set; } = true;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static bool autorotateToPortrait { get; set; } = true;
        public static bool autorotateToPortraitUpsideDown { get; set; } = true;
        public static bool autorotateToLandscapeLeft { get; set; } = true;
        public static bool autorotateToLandscapeRight { get; set; } = true;
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate) => SetResolution(width, height, fullscreen);
    }
}
