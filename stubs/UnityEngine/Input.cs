// Stand-in for Unity's Input: one finger (also reported as mouse button 0), keys and buttons,
// set by the host or the tests through SetFinger / ReleaseFinger / SetKeyDown / SetButton / acceleration,
// with EndFrame called by the frame loop after each frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended }

    public enum KeyCode { Escape = 27, M = 109, N = 110, Y = 121 }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        private static bool fingerDown;
        private static Touch finger;
        private static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        private static readonly HashSet<string> buttonsHeld = new HashSet<string>();

        public static int touchCount { get { return fingerDown ? 1 : 0; } }

        public static Touch GetTouch(int index)
        {
            if (index != 0 || !fingerDown) throw new System.ArgumentException("Index out of bounds.");
            return finger;
        }

        /// <summary>Where the finger is, or was last.</summary>
        public static Vector3 mousePosition { get { return finger.position; } }

        public static bool GetMouseButton(int button) { return button == 0 && fingerDown && finger.phase != TouchPhase.Ended; }

        public static bool GetMouseButtonUp(int button) { return button == 0 && fingerDown && finger.phase == TouchPhase.Ended; }

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

        public static bool GetButton(string buttonName) { return buttonsHeld.Contains(buttonName); }

        /// <summary>The device's tilt; the host or a test may set it.</summary>
        public static Vector3 acceleration { get; set; }

        // ---- the stand-in's own API ----

        /// <summary>Puts the finger down at a screen position (phase Began), or moves it there (Moved).</summary>
        public static void SetFinger(Vector2 position)
        {
            if (!fingerDown || finger.phase == TouchPhase.Ended) finger.phase = TouchPhase.Began;
            else if (finger.phase != TouchPhase.Began) finger.phase = TouchPhase.Moved;
            finger.position = position;
            fingerDown = true;
        }

        /// <summary>Lifts the finger: the next frame sees phase Ended and mouse button 0 up.</summary>
        public static void ReleaseFinger()
        {
            if (fingerDown) finger.phase = TouchPhase.Ended;
        }

        /// <summary>The key is pressed during the next frame.</summary>
        public static void SetKeyDown(KeyCode key) { keysDown.Add(key); }

        /// <summary>Holds or lets go a named input button.</summary>
        public static void SetButton(string buttonName, bool held)
        {
            if (held) buttonsHeld.Add(buttonName);
            else buttonsHeld.Remove(buttonName);
        }

        /// <summary>After a frame: a lifted finger is gone, a held one is Stationary, pressed keys are cleared.</summary>
        public static void EndFrame()
        {
            if (finger.phase == TouchPhase.Ended) fingerDown = false;
            else if (fingerDown) finger.phase = TouchPhase.Stationary;
            keysDown.Clear();
        }
    }
}
