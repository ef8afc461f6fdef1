// Stand-in for Unity's engine API: keyboard, mouse and touch input, fed by the host for the next frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> nextDown = new HashSet<KeyCode>(), nextUp = new HashSet<KeyCode>();
        static bool mouseDown, mouseUp;
        internal static bool nextMouseDown, nextMouseUp;
        internal static Vector3 nextMouse;
        internal static Vector2 nextDelta;
        static Vector2 delta;
        static Touch[] touches = new Touch[0];
        internal static Touch[] nextTouches;

        public static Vector3 mousePosition { get; private set; }
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKey(KeyCode key) => held.Contains(key);
        /// <summary>
        /// Only button 0, the left button, is reported here, so buttons 1 and 2 always give false.
        /// Unity reports the right and middle buttons too.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];

        // Mouse movement of this frame in pixels times Unity's default sensitivity 0.1.
        public static float GetAxis(string axisName) =>
            axisName == "Mouse X" ? delta.x * 0.1f : axisName == "Mouse Y" ? delta.y * 0.1f
            : throw new ArgumentException("Input Axis " + axisName + " is not setup.");

        internal static void NextFrame()
        {
            down.Clear();
            down.UnionWith(nextDown);
            held.UnionWith(nextDown);
            held.ExceptWith(nextUp);
            nextDown.Clear();
            nextUp.Clear();
            mouseDown = nextMouseDown;
            mouseUp = nextMouseUp;
            nextMouseDown = nextMouseUp = false;
            mousePosition = nextMouse;
            delta = nextDelta;
            nextDelta = Vector2.zero;
            touches = nextTouches ?? new Touch[0];
            nextTouches = null;
        }

        internal static void Clear()
        {
            held.Clear(); nextDown.Clear(); nextUp.Clear(); NextFrame();
            mouseDown = mouseUp = false;
            nextMouse = mousePosition = Vector3.zero;
        }
    }
}
