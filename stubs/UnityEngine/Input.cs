// Stand-in for the Unity engine (UnityEngine): Input driven by the host through Input.SetMouse. Not Unity's code.
namespace UnityEngine
{
    public static class Input
    {
        const int Buttons = 3;
        static readonly bool[] s_pressed = new bool[Buttons], s_pendingDown = new bool[Buttons], s_pendingUp = new bool[Buttons];
        static readonly bool[] s_down = new bool[Buttons], s_up = new bool[Buttons];

        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButton(int button) => button >= 0 && button < Buttons && s_pressed[button];
        public static bool GetMouseButtonDown(int button) => button >= 0 && button < Buttons && s_down[button];

        /// <summary>Stand-in only: sets the pointer position and the button state for the following frames.
        /// A press (or release) is reported by GetMouseButtonDown (Up) during the next frame only.</summary>
        public static void SetMouse(Vector3 position, bool pressed, int button = 0)
        {
            mousePosition = position;
            if (pressed && !s_pressed[button]) s_pendingDown[button] = true;
            if (!pressed && s_pressed[button]) s_pendingUp[button] = true;
            s_pressed[button] = pressed;
        }

        internal static void BeginFrame()
        {
            for (int i = 0; i < Buttons; i++)
            {
                s_down[i] = s_pendingDown[i]; s_up[i] = s_pendingUp[i];
                s_pendingDown[i] = s_pendingUp[i] = false;
            }
        }
        internal static void EndFrame()
        {
            for (int i = 0; i < Buttons; i++) s_down[i] = s_up[i] = false;
        }
        internal static void Reset()
        {
            mousePosition = Vector3.zero;
            for (int i = 0; i < Buttons; i++) s_pressed[i] = s_pendingDown[i] = s_pendingUp[i] = s_down[i] = s_up[i] = false;
        }
    }
}
