// Stand-in for the Unity engine: touch, mouse and key input. The host sets it for one frame (Set, Click, Press).
namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Ended }

    public enum KeyCode { None = 0, Escape = 27, Space = 32, Menu = 319 }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static Touch[] current = new Touch[0];
        static bool mouseDown;
        static Vector3 mouse;
        static KeyCode key;

        public static int touchCount { get { return current.Length; } }
        public static Touch[] touches { get { return (Touch[])current.Clone(); } }

        /// <summary>Throws out of range, as Unity does.</summary>
        public static Touch GetTouch(int index) { return current[index]; }

        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static Vector3 mousePosition { get { return mouse; } }
        public static bool GetKeyDown(KeyCode code) { return code != KeyCode.None && key == code; }

        /// <summary>Host hook: the fingers on the screen this frame.</summary>
        public static void Set(params Touch[] fingers) { current = fingers; }

        /// <summary>Host hook: the left mouse button pressed at a screen point this frame.</summary>
        public static void Click(Vector3 position)
        {
            mouse = position;
            mouseDown = true;
        }

        /// <summary>Host hook: a key pressed this frame.</summary>
        public static void Press(KeyCode code) { key = code; }

        internal static void Clear()
        {
            current = new Touch[0];
            mouseDown = false;
            key = KeyCode.None;
        }
    }
}
