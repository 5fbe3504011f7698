// Stand-in for the Unity 4 engine's input, screen and device information. There is no touch screen, keyboard, mouse
// or pad: no touches, no key or button is down, the pointer rests at the origin and every axis reads 0 (a test may
// put touches on the screen with Input.SetTouches). The screen is a fixed WVGA phone screen held landscape; the device
// facts come from the machine the stand-in runs on.
using System;
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        private static Touch[] _touches = new Touch[0];

        public static bool simulateMouseWithTouches { get; set; } = true;
        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static DeviceOrientation deviceOrientation { get { return DeviceOrientation.Unknown; } }

        public static int touchCount { get { return _touches.Length; } }
        public static Touch[] touches { get { return (Touch[])_touches.Clone(); } }

        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= _touches.Length) throw new ArgumentException("Index out of bounds.");
            return _touches[index];
        }

        // The touches the screen reports from now on (none, unless a test sets some).
        public static void SetTouches(params Touch[] touches) { _touches = touches == null ? new Touch[0] : (Touch[])touches.Clone(); }

        public static bool GetKey(KeyCode key) { return false; }
        public static bool GetKey(string name) { return false; }
        public static bool GetKeyDown(KeyCode key) { return false; }
        public static bool GetKeyDown(string name) { return false; }
        public static bool GetKeyUp(KeyCode key) { return false; }
        public static bool GetKeyUp(string name) { return false; }
        public static bool GetMouseButton(int button) { return false; }
        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButtonUp(int button) { return false; }
        public static float GetAxis(string axisName) { return 0f; }
        public static float GetAxisRaw(string axisName) { return 0f; }
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
        public int refreshRate { get; set; }
    }

    public static class Screen
    {
        private static int _width = 800, _height = 480;

        public static int width { get { return _width; } }
        public static int height { get { return _height; } }
        public static float dpi { get { return 240f; } }
        public static Resolution currentResolution { get { return new Resolution { width = _width, height = _height, refreshRate = 60 }; } }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            _width = width;
            _height = height;
        }
    }

    public static class SystemInfo
    {
        private static string _id;

        public static string deviceName { get { return Environment.MachineName; } }
        public static string deviceModel { get { return "Unity engine stand-in (" + RuntimeInformation.OSArchitecture + ")"; } }
        public static DeviceType deviceType { get { return DeviceType.Handheld; } }
        public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }
        public static string processorType { get { return RuntimeInformation.ProcessArchitecture.ToString(); } }
        public static int processorCount { get { return Environment.ProcessorCount; } }
        public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }

        // Nothing is drawn: the graphics device is the engine's null device.
        public static string graphicsDeviceName { get { return "Null Device"; } }
        public static string graphicsDeviceVendor { get { return ""; } }
        public static string graphicsDeviceVersion { get { return "NULL 1.0 [1.0]"; } }
        public static int graphicsMemorySize { get { return 0; } }

        // A stable identifier for this machine and user: the SHA-1 of their names, in hex.
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (_id == null)
                {
                    byte[] hash = System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                    _id = Convert.ToHexString(hash).ToLowerInvariant();
                }
                return _id;
            }
        }
    }
}
