// Stand-in for the Unity engine (Input, Touch, TouchScreenKeyboard): the engine can't be had here; no device input, touches only as the host gives them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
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
        public float pressure { get; set; }
        public float maximumPossiblePressure { get; set; }
        public TouchType type { get; set; }
        public float radius { get; set; }
        public float radiusVariance { get; set; }
    }

    public sealed class Input
    {
        static Touch[] s_touches = new Touch[0];
        static Vector3 s_mousePosition;

        // Host side: the touches the game sees from now on (kept until the host sets others; an empty call clears them).
        public static void SetTouches(params Touch[] touches)
        {
            s_touches = touches != null ? (Touch[])touches.Clone() : new Touch[0];
            if (s_touches.Length > 0) s_mousePosition = s_touches[0].position;
        }

        public static bool multiTouchEnabled { get; set; } = true;
        public static bool simulateMouseWithTouches { get; set; } = true;
        public static bool touchSupported => true;
        /// <summary>
        /// These are fixed values whatever the host device: touch is always reported as supported
        /// and no mouse as present. Unity reports the actual hardware.
        /// </summary>
        public static bool mousePresent => false;
        public static bool compensateSensors { get; set; } = true;
        public static int touchCount => s_touches.Length;
        public static Touch[] touches => (Touch[])s_touches.Clone();
        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= s_touches.Length) throw new ArgumentException("Index out of bounds.");
            return s_touches[index];
        }

        public static Vector3 mousePosition => s_mousePosition;
        public static Vector2 mouseScrollDelta => Vector2.zero;
        /// <summary>
        /// Every mouse button reads as up here, even while touches are set. In Unity, with
        /// simulateMouseWithTouches on (the default), a touch also drives mouse button 0.
        /// </summary>
        public static bool GetMouseButton(int button) => false;
        public static bool GetMouseButtonDown(int button) => false;
        public static bool GetMouseButtonUp(int button) => false;

        public static bool anyKey => false;
        public static bool anyKeyDown => false;
        public static string inputString => "";
        public static bool GetKey(KeyCode key) => false;
        /// <summary>
        /// Any key name gives false here, even one Unity does not know. Unity throws an
        /// ArgumentException for an unknown key name.
        /// </summary>
        public static bool GetKey(string name) => false;
        public static bool GetKeyDown(KeyCode key) => false;
        public static bool GetKeyDown(string name) => false;
        public static bool GetKeyUp(KeyCode key) => false;
        public static bool GetKeyUp(string name) => false;
        public static bool GetButton(string buttonName) => false;
        public static bool GetButtonDown(string buttonName) => false;
        public static bool GetButtonUp(string buttonName) => false;
        /// <summary>
        /// Any axis name gives 0 here, even one that is not set up. Unity throws an
        /// ArgumentException for an axis that is not defined in its input settings.
        /// </summary>
        public static float GetAxis(string axisName) => 0f;
        public static float GetAxisRaw(string axisName) => 0f;
        /// <summary>
        /// The body is empty because this stub keeps no axis state to reset.
        /// </summary>
        public static void ResetInputAxes() { }

        public static Vector3 acceleration => Vector3.zero;
        public static DeviceOrientation deviceOrientation => DeviceOrientation.Unknown;
        public static bool imeIsSelected => false;
        public static string compositionString => "";
    }

    public enum TouchScreenKeyboardType
    {
        Default = 0, ASCIICapable = 1, NumbersAndPunctuation = 2, URL = 3, NumberPad = 4, PhonePad = 5, NamePhonePad = 6,
        EmailAddress = 7, Social = 8, Search = 9
    }

    // No on-screen keyboard here: an opened keyboard stays active with the text it was given until closed.
    public class TouchScreenKeyboard
    {
        TouchScreenKeyboard(string text, TouchScreenKeyboardType type, bool multiline, bool secure, string placeholder)
        {
            this.text = text ?? "";
            this.type = type;
            this.multiline = multiline;
            this.secure = secure;
            this.placeholder = placeholder ?? "";
            active = true;
        }

        public static bool isSupported => false;
        public static bool hideInput { get; set; }
        public static bool visible => false;
        public static Rect area => new Rect();

        public string text { get; set; }
        public bool active { get; set; }
        public bool done { get; private set; }
        public bool wasCanceled { get; private set; }
        public TouchScreenKeyboardType type { get; }
        public bool multiline { get; }
        public bool secure { get; }
        public string placeholder { get; }
        public int targetDisplay { get; set; }

        public static TouchScreenKeyboard Open(string text) => Open(text, TouchScreenKeyboardType.Default, true, false, false, false, "");
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType) => Open(text, keyboardType, true, false, false, false, "");
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection) => Open(text, keyboardType, autocorrection, false, false, false, "");
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline) => Open(text, keyboardType, autocorrection, multiline, false, false, "");
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure) => Open(text, keyboardType, autocorrection, multiline, secure, false, "");
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert) => Open(text, keyboardType, autocorrection, multiline, secure, alert, "");
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder)
            => new TouchScreenKeyboard(text, keyboardType, multiline, secure, textPlaceholder);
    }
}
