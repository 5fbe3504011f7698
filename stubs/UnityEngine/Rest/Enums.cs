// Stand-in for the Unity 4 engine's enums (keys, spaces, messages, platforms, modes) that the project's files name.
// The values are the engine's numbers, since the game serializes some of them as integers.
namespace UnityEngine
{
    /// <summary>
    /// Each enum lists only some of the engine's members, so code naming any other member won't
    /// compile against this stub: WrapMode here lacks the engine's ClampForever, and HideFlags
    /// holds only HideAndDontSave, not the single flags such as DontSave.
    /// </summary>
    public enum KeyCode
    {
        None = 0, Space = 32, Plus = 43,
        Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
        C = 99, D = 100, G = 103, H = 104, K = 107, P = 112, Q = 113, S = 115, T = 116, W = 119,
        Escape = 27, DownArrow = 274, RightArrow = 275, LeftArrow = 276, F9 = 290, F10 = 291,
        RightShift = 303, LeftShift = 304, LeftControl = 306,
        JoystickButton0 = 330, JoystickButton1 = 331, JoystickButton2 = 332, JoystickButton3 = 333, JoystickButton4 = 334,
        JoystickButton5 = 335, JoystickButton6 = 336, JoystickButton7 = 337, JoystickButton8 = 338, JoystickButton9 = 339,
        JoystickButton10 = 340, JoystickButton11 = 341, JoystickButton12 = 342, JoystickButton13 = 343, JoystickButton14 = 344,
        JoystickButton15 = 345, JoystickButton16 = 346, JoystickButton17 = 347, JoystickButton18 = 348, JoystickButton19 = 349
    }

    public enum Space { World = 0, Self = 1 }

    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public enum ForceMode { Force = 0, VelocityChange = 2 }

    public enum RuntimePlatform { WindowsPlayer = 2, WP8Player = 21 }

    public enum DeviceOrientation { Unknown }

    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4 }

    public enum QueueMode { CompleteOthers = 0 }

    public enum FilterMode { Point, Bilinear }

    public enum RenderTextureFormat { Default = 7 }

    [System.Flags]
    public enum HideFlags { HideAndDontSave = 13 }

    public enum PrimitiveType { Sphere = 0, Cylinder = 2 }

    public enum DeviceType { Handheld = 1 }

    public enum CursorMode { Auto }

    public enum ThreadPriority { High = 4 }

    public enum BlendWeights { OneBone = 1, TwoBones = 2, FourBones = 4 }

    public enum SkinQuality { Auto = 0, Bone1 = 1, Bone2 = 2, Bone4 = 4 }

    public enum FontStyle { Normal }

    public enum CameraClearFlags { Skybox = 1 }
}
