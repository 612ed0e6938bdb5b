// Stand-in for the Unity engine (IMGUI: GUI, GUILayout, GUIStyle, GUISkin, Event): the engine can't be had here; nothing drawn, buttons return false, fields return what they were given.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum EventType
    {
        MouseDown = 0, MouseUp = 1, MouseMove = 2, MouseDrag = 3, KeyDown = 4, KeyUp = 5, ScrollWheel = 6, Repaint = 7,
        Layout = 8, DragUpdated = 9, DragPerform = 10, DragExited = 15, Ignore = 11, Used = 12, ValidateCommand = 13,
        ExecuteCommand = 14, ContextClick = 16
    }

    public sealed class Event
    {
        /// <summary>
        /// Unlike Unity, where Event.current is null outside OnGUI calls, this stub always starts
        /// with a Repaint event, so code that checks Event.current for null outside OnGUI behaves
        /// differently here.
        /// </summary>
        static Event s_current = new Event { type = EventType.Repaint };

        public static Event current { get => s_current; set => s_current = value; }
        public EventType type { get; set; }
        public Vector2 mousePosition { get; set; }
        public Vector2 delta { get; set; }
        public int button { get; set; }
        public int clickCount { get; set; }
        public KeyCode keyCode { get; set; }
        public char character { get; set; }
        public string commandName { get; set; } = "";
        public bool shift { get; set; }
        public bool control { get; set; }
        public bool alt { get; set; }
        public bool command { get; set; }
        public bool isKey => type == EventType.KeyDown || type == EventType.KeyUp;
        public bool isMouse => type == EventType.MouseDown || type == EventType.MouseUp || type == EventType.MouseMove || type == EventType.MouseDrag;
        public void Use() { type = EventType.Used; }
    }

    [Serializable]
    public class RectOffset
    {
        public RectOffset() { }
        public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
        [field: SerializeField] public int left { get; set; }
        [field: SerializeField] public int right { get; set; }
        [field: SerializeField] public int top { get; set; }
        [field: SerializeField] public int bottom { get; set; }
        public int horizontal => left + right;
        public int vertical => top + bottom;
        public Rect Add(Rect rect) => new Rect(rect.x - left, rect.y - top, rect.width + horizontal, rect.height + vertical);
        public Rect Remove(Rect rect) => new Rect(rect.x + left, rect.y + top, rect.width - horizontal, rect.height - vertical);
        internal RectOffset Copy() => new RectOffset(left, right, top, bottom);
    }

    [Serializable]
    public sealed class GUIStyleState
    {
        [field: SerializeField] public Texture2D background { get; set; }
        [field: SerializeField] public Color textColor { get; set; } = Color.black;
        internal GUIStyleState Copy() => new GUIStyleState { background = background, textColor = textColor };
    }

    public enum TextClipping { Overflow = 0, Clip = 1 }
    public enum ImagePosition { ImageLeft = 0, ImageAbove = 1, ImageOnly = 2, TextOnly = 3 }

    [Serializable]
    public sealed class GUIStyle
    {
        public GUIStyle() { }
        public GUIStyle(GUIStyle other)
        {
            if (other == null) return;
            name = other.name;
            normal = other.normal.Copy(); hover = other.hover.Copy(); active = other.active.Copy(); focused = other.focused.Copy();
            onNormal = other.onNormal.Copy(); onHover = other.onHover.Copy(); onActive = other.onActive.Copy(); onFocused = other.onFocused.Copy();
            border = other.border.Copy(); margin = other.margin.Copy(); padding = other.padding.Copy(); overflow = other.overflow.Copy();
            font = other.font; fontSize = other.fontSize; fontStyle = other.fontStyle; alignment = other.alignment;
            wordWrap = other.wordWrap; richText = other.richText; clipping = other.clipping; imagePosition = other.imagePosition;
            contentOffset = other.contentOffset; fixedWidth = other.fixedWidth; fixedHeight = other.fixedHeight;
            stretchWidth = other.stretchWidth; stretchHeight = other.stretchHeight;
        }

        /// <summary>
        /// Each read builds a new GUIStyle, whereas Unity hands back one shared instance, so
        /// reference comparisons against GUIStyle.none never match here.
        /// </summary>
        public static GUIStyle none => new GUIStyle();

        [field: SerializeField] public string name { get; set; } = "";
        [field: SerializeField] public GUIStyleState normal { get; set; } = new GUIStyleState();
        [field: SerializeField] public GUIStyleState hover { get; set; } = new GUIStyleState();
        [field: SerializeField] public GUIStyleState active { get; set; } = new GUIStyleState();
        [field: SerializeField] public GUIStyleState focused { get; set; } = new GUIStyleState();
        [field: SerializeField] public GUIStyleState onNormal { get; set; } = new GUIStyleState();
        [field: SerializeField] public GUIStyleState onHover { get; set; } = new GUIStyleState();
        [field: SerializeField] public GUIStyleState onActive { get; set; } = new GUIStyleState();
        [field: SerializeField] public GUIStyleState onFocused { get; set; } = new GUIStyleState();
        [field: SerializeField] public RectOffset border { get; set; } = new RectOffset();
        [field: SerializeField] public RectOffset margin { get; set; } = new RectOffset();
        [field: SerializeField] public RectOffset padding { get; set; } = new RectOffset();
        [field: SerializeField] public RectOffset overflow { get; set; } = new RectOffset();
        [field: SerializeField] public Font font { get; set; }
        [field: SerializeField] public int fontSize { get; set; }
        [field: SerializeField] public FontStyle fontStyle { get; set; }
        [field: SerializeField] public TextAnchor alignment { get; set; }
        [field: SerializeField] public bool wordWrap { get; set; }
        [field: SerializeField] public bool richText { get; set; } = true;
        [field: SerializeField] public TextClipping clipping { get; set; }
        [field: SerializeField] public ImagePosition imagePosition { get; set; }
        [field: SerializeField] public Vector2 contentOffset { get; set; }
        [field: SerializeField] public float fixedWidth { get; set; }
        [field: SerializeField] public float fixedHeight { get; set; }
        [field: SerializeField] public bool stretchWidth { get; set; } = true;
        [field: SerializeField] public bool stretchHeight { get; set; }
        public float lineHeight => (fontSize > 0 ? fontSize : 13) * 1.2f;

        // Size estimated from the text (no font metrics here).
        public Vector2 CalcSize(GUIContent content)
        {
            string text = content != null ? content.text ?? "" : "";
            string[] lines = text.Split('\n');
            int longest = 0;
            foreach (string l in lines) longest = Math.Max(longest, l.Length);
            float charW = (fontSize > 0 ? fontSize : 13) * 0.6f;
            float w = fixedWidth > 0f ? fixedWidth : longest * charW + padding.horizontal;
            float h = fixedHeight > 0f ? fixedHeight : lines.Length * lineHeight + padding.vertical;
            return new Vector2(w, h);
        }
        /// <summary>
        /// The width argument is ignored, so word-wrapped text never grows taller for a narrow
        /// width, unlike Unity, which wraps to the given width.
        /// </summary>
        public float CalcHeight(GUIContent content, float width) => CalcSize(content).y;
        public void CalcMinMaxWidth(GUIContent content, out float minWidth, out float maxWidth) { minWidth = maxWidth = CalcSize(content).x; }

        /// <summary>
        /// The string becomes a new style that only carries the name, unlike Unity, which looks the
        /// name up in the current skin; no skin settings apply and no missing-style warning is
        /// logged.
        /// </summary>
        public static implicit operator GUIStyle(string str) => new GUIStyle { name = str };
    }

    [Serializable]
    public class GUIContent
    {
        public GUIContent() { }
        public GUIContent(string text) { this.text = text; }
        public GUIContent(Texture image) { this.image = image; }
        public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
        public GUIContent(string text, string tooltip) { this.text = text; this.tooltip = tooltip; }
        public GUIContent(string text, Texture image, string tooltip) { this.text = text; this.image = image; this.tooltip = tooltip; }
        public GUIContent(GUIContent src) { if (src != null) { text = src.text; image = src.image; tooltip = src.tooltip; } }
        /// <summary>
        /// Unlike Unity, which shares one instance, each read builds a new empty content.
        /// </summary>
        public static GUIContent none => new GUIContent("");
        public string text { get; set; } = "";
        public Texture image { get; set; }
        public string tooltip { get; set; } = "";
    }

    public sealed class GUISettings
    {
        public bool doubleClickSelectsWord { get; set; } = true;
        public bool tripleClickSelectsLine { get; set; } = true;
        public Color cursorColor { get; set; } = Color.white;
        public float cursorFlashSpeed { get; set; } = -1f;
        public Color selectionColor { get; set; } = new Color(0.5f, 0.5f, 1f, 1f);
    }

    public sealed class GUISkin : ScriptableObject
    {
        static GUIStyle Style(string name) => new GUIStyle { name = name };

        [field: SerializeField] public Font font { get; set; }
        [field: SerializeField] public GUIStyle box { get; set; } = Style("box");
        [field: SerializeField] public GUIStyle label { get; set; } = Style("label");
        [field: SerializeField] public GUIStyle textField { get; set; } = Style("textfield");
        [field: SerializeField] public GUIStyle textArea { get; set; } = Style("textarea");
        [field: SerializeField] public GUIStyle button { get; set; } = Style("button");
        [field: SerializeField] public GUIStyle toggle { get; set; } = Style("toggle");
        [field: SerializeField] public GUIStyle window { get; set; } = Style("window");
        [field: SerializeField] public GUIStyle horizontalSlider { get; set; } = Style("horizontalslider");
        [field: SerializeField] public GUIStyle horizontalSliderThumb { get; set; } = Style("horizontalsliderthumb");
        [field: SerializeField] public GUIStyle verticalSlider { get; set; } = Style("verticalslider");
        [field: SerializeField] public GUIStyle verticalSliderThumb { get; set; } = Style("verticalsliderthumb");
        [field: SerializeField] public GUIStyle horizontalScrollbar { get; set; } = Style("horizontalscrollbar");
        [field: SerializeField] public GUIStyle horizontalScrollbarThumb { get; set; } = Style("horizontalscrollbarthumb");
        [field: SerializeField] public GUIStyle horizontalScrollbarLeftButton { get; set; } = Style("horizontalscrollbarleftbutton");
        [field: SerializeField] public GUIStyle horizontalScrollbarRightButton { get; set; } = Style("horizontalscrollbarrightbutton");
        [field: SerializeField] public GUIStyle verticalScrollbar { get; set; } = Style("verticalscrollbar");
        [field: SerializeField] public GUIStyle verticalScrollbarThumb { get; set; } = Style("verticalscrollbarthumb");
        [field: SerializeField] public GUIStyle verticalScrollbarUpButton { get; set; } = Style("verticalscrollbarupbutton");
        [field: SerializeField] public GUIStyle verticalScrollbarDownButton { get; set; } = Style("verticalscrollbardownbutton");
        [field: SerializeField] public GUIStyle scrollView { get; set; } = Style("scrollview");
        [field: SerializeField] public GUIStyle[] customStyles { get; set; } = new GUIStyle[0];
        public GUISettings settings { get; } = new GUISettings();

        public GUIStyle GetStyle(string styleName)
        {
            GUIStyle s = FindStyle(styleName);
            if (s == null) Debug.LogWarning("Unable to find style '" + styleName + "' in skin '" + name + "'");
            return s ?? new GUIStyle();
        }
        public GUIStyle FindStyle(string styleName)
        {
            // Only these twelve built-in styles and customStyles are searched, so names such as
            // "horizontalslider" or "toggle"'s siblings the sliders' thumbs give null here,
            // although Unity's FindStyle finds every built-in style of the skin.
            foreach (GUIStyle s in new[] { box, label, textField, textArea, button, toggle, window, scrollView, verticalScrollbar, verticalScrollbarThumb, horizontalScrollbar, horizontalScrollbarThumb })
                if (s != null && string.Equals(s.name, styleName, StringComparison.OrdinalIgnoreCase)) return s;
            if (customStyles != null)
                foreach (GUIStyle s in customStyles)
                    if (s != null && string.Equals(s.name, styleName, StringComparison.OrdinalIgnoreCase)) return s;
            return null;
        }
    }

    public enum ScaleMode { StretchToFill = 0, ScaleAndCrop = 1, ScaleToFit = 2 }

    public class GUI
    {
        static GUISkin s_defaultSkin;
        static GUISkin s_skin;

        public delegate void WindowFunction(int id);

        public static GUISkin skin
        {
            get
            {
                if (s_skin != null) return s_skin;
                if (s_defaultSkin == null) { s_defaultSkin = ScriptableObject.CreateInstance<GUISkin>(); s_defaultSkin.name = "GameSkin"; }
                return s_defaultSkin;
            }
            set => s_skin = value;
        }
        public static Color color { get; set; } = Color.white;
        public static Color backgroundColor { get; set; } = Color.white;
        public static Color contentColor { get; set; } = Color.white;
        public static bool enabled { get; set; } = true;
        public static bool changed { get; set; }
        public static int depth { get; set; }
        public static string tooltip { get; set; } = "";
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

        internal static string s_focused = "";
        internal static string s_nextName = "";
        public static void SetNextControlName(string name) { s_nextName = name ?? ""; }
        /// <summary>
        /// Gives only the name last passed to FocusControl, because no control here takes focus or
        /// reads the name from SetNextControlName, unlike Unity, which reports the name of the
        /// control that holds keyboard focus.
        /// </summary>
        public static string GetNameOfFocusedControl() => s_focused;
        public static void FocusControl(string name) { s_focused = name ?? ""; }

        public static void Label(Rect position, string text) { }
        public static void Label(Rect position, string text, GUIStyle style) { }
        public static void Label(Rect position, GUIContent content) { }
        public static void Label(Rect position, GUIContent content, GUIStyle style) { }
        public static void Label(Rect position, Texture image) { }
        public static void Box(Rect position, string text) { }
        public static void Box(Rect position, string text, GUIStyle style) { }
        public static void Box(Rect position, GUIContent content) { }
        public static void Box(Rect position, Texture image) { }
        public static void DrawTexture(Rect position, Texture image) { }
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { }
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { }
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) { }
        public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords) { }

        public static bool Button(Rect position, string text) => false;
        public static bool Button(Rect position, string text, GUIStyle style) => false;
        public static bool Button(Rect position, GUIContent content) => false;
        public static bool Button(Rect position, GUIContent content, GUIStyle style) => false;
        public static bool Button(Rect position, Texture image) => false;
        public static bool Button(Rect position, Texture image, GUIStyle style) => false;
        public static bool RepeatButton(Rect position, string text) => false;
        public static bool RepeatButton(Rect position, string text, GUIStyle style) => false;
        public static bool Toggle(Rect position, bool value, string text) => value;
        public static bool Toggle(Rect position, bool value, string text, GUIStyle style) => value;
        public static bool Toggle(Rect position, bool value, GUIContent content) => value;
        public static int Toolbar(Rect position, int selected, string[] texts) => selected;
        public static int Toolbar(Rect position, int selected, string[] texts, GUIStyle style) => selected;
        public static int SelectionGrid(Rect position, int selected, string[] texts, int xCount) => selected;
        public static int SelectionGrid(Rect position, int selected, string[] texts, int xCount, GUIStyle style) => selected;
        public static string TextField(Rect position, string text) => text;
        public static string TextField(Rect position, string text, int maxLength) => text;
        public static string TextField(Rect position, string text, GUIStyle style) => text;
        public static string TextField(Rect position, string text, int maxLength, GUIStyle style) => text;
        public static string PasswordField(Rect position, string password, char maskChar) => password;
        public static string TextArea(Rect position, string text) => text;
        public static string TextArea(Rect position, string text, GUIStyle style) => text;
        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) => value;
        public static float VerticalSlider(Rect position, float value, float topValue, float bottomValue) => value;
        public static float HorizontalScrollbar(Rect position, float value, float size, float leftValue, float rightValue) => value;
        public static float VerticalScrollbar(Rect position, float value, float size, float topValue, float bottomValue) => value;
        public static void BeginGroup(Rect position) { }
        public static void BeginGroup(Rect position, string text) { }
        public static void BeginGroup(Rect position, GUIStyle style) { }
        public static void EndGroup() { }
        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) => scrollPosition;
        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical) => scrollPosition;
        public static void EndScrollView() { }
        public static void EndScrollView(bool handleScrollWheel) { }
        /// <summary>
        /// The window function is never called, so code inside a window never runs in this stub,
        /// unlike Unity, which invokes it to draw the window's contents.
        /// </summary>
        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text) => clientRect;
        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style) => clientRect;
        public static void DragWindow() { }
        public static void DragWindow(Rect position) { }
        public static void BringWindowToFront(int windowID) { }
        public static void FocusWindow(int windowID) { }
    }

    public sealed class GUILayoutOption
    {
        internal enum Kind { FixedWidth, FixedHeight, MinWidth, MaxWidth, MinHeight, MaxHeight, StretchWidth, StretchHeight }
        internal readonly Kind kind;
        internal readonly object value;
        internal GUILayoutOption(Kind kind, object value) { this.kind = kind; this.value = value; }
    }

    public class GUILayout
    {
        public static GUILayoutOption Width(float width) => new GUILayoutOption(GUILayoutOption.Kind.FixedWidth, width);
        public static GUILayoutOption Height(float height) => new GUILayoutOption(GUILayoutOption.Kind.FixedHeight, height);
        public static GUILayoutOption MinWidth(float minWidth) => new GUILayoutOption(GUILayoutOption.Kind.MinWidth, minWidth);
        public static GUILayoutOption MaxWidth(float maxWidth) => new GUILayoutOption(GUILayoutOption.Kind.MaxWidth, maxWidth);
        public static GUILayoutOption MinHeight(float minHeight) => new GUILayoutOption(GUILayoutOption.Kind.MinHeight, minHeight);
        public static GUILayoutOption MaxHeight(float maxHeight) => new GUILayoutOption(GUILayoutOption.Kind.MaxHeight, maxHeight);
        public static GUILayoutOption ExpandWidth(bool expand) => new GUILayoutOption(GUILayoutOption.Kind.StretchWidth, expand);
        public static GUILayoutOption ExpandHeight(bool expand) => new GUILayoutOption(GUILayoutOption.Kind.StretchHeight, expand);

        public static void Label(string text, params GUILayoutOption[] options) { GUILayoutUtility.Place(new GUIContent(text), GUI.skin.label, options); }
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { GUILayoutUtility.Place(new GUIContent(text), style, options); }
        public static void Label(GUIContent content, params GUILayoutOption[] options) { GUILayoutUtility.Place(content, GUI.skin.label, options); }
        public static void Label(GUIContent content, GUIStyle style, params GUILayoutOption[] options) { GUILayoutUtility.Place(content, style, options); }
        public static void Label(Texture image, params GUILayoutOption[] options) { GUILayoutUtility.Place(new GUIContent(image), GUI.skin.label, options); }
        public static void Label(Texture image, GUIStyle style, params GUILayoutOption[] options) { GUILayoutUtility.Place(new GUIContent(image), style, options); }
        public static void Box(string text, params GUILayoutOption[] options) { GUILayoutUtility.Place(new GUIContent(text), GUI.skin.box, options); }
        public static void Box(string text, GUIStyle style, params GUILayoutOption[] options) { GUILayoutUtility.Place(new GUIContent(text), style, options); }

        public static bool Button(string text, params GUILayoutOption[] options) { GUILayoutUtility.Place(new GUIContent(text), GUI.skin.button, options); return false; }
        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { GUILayoutUtility.Place(new GUIContent(text), style, options); return false; }
        public static bool Button(GUIContent content, params GUILayoutOption[] options) { GUILayoutUtility.Place(content, GUI.skin.button, options); return false; }
        public static bool Button(GUIContent content, GUIStyle style, params GUILayoutOption[] options) { GUILayoutUtility.Place(content, style, options); return false; }
        public static bool Button(Texture image, params GUILayoutOption[] options) { GUILayoutUtility.Place(new GUIContent(image), GUI.skin.button, options); return false; }
        public static bool RepeatButton(string text, params GUILayoutOption[] options) { GUILayoutUtility.Place(new GUIContent(text), GUI.skin.button, options); return false; }
        public static bool RepeatButton(string text, GUIStyle style, params GUILayoutOption[] options) { GUILayoutUtility.Place(new GUIContent(text), style, options); return false; }
        public static bool Toggle(bool value, string text, params GUILayoutOption[] options) { GUILayoutUtility.Place(new GUIContent(text), GUI.skin.toggle, options); return value; }
        public static bool Toggle(bool value, string text, GUIStyle style, params GUILayoutOption[] options) { GUILayoutUtility.Place(new GUIContent(text), style, options); return value; }
        public static int Toolbar(int selected, string[] texts, params GUILayoutOption[] options) { GUILayoutUtility.Place(new GUIContent(""), GUI.skin.button, options); return selected; }
        public static int SelectionGrid(int selected, string[] texts, int xCount, params GUILayoutOption[] options) { GUILayoutUtility.Place(new GUIContent(""), GUI.skin.button, options); return selected; }
        public static string TextField(string text, params GUILayoutOption[] options) { GUILayoutUtility.Place(new GUIContent(text), GUI.skin.textField, options); return text; }
        public static string TextField(string text, int maxLength, params GUILayoutOption[] options) { GUILayoutUtility.Place(new GUIContent(text), GUI.skin.textField, options); return text; }
        public static string TextField(string text, GUIStyle style, params GUILayoutOption[] options) { GUILayoutUtility.Place(new GUIContent(text), style, options); return text; }
        public static string TextArea(string text, params GUILayoutOption[] options) { GUILayoutUtility.Place(new GUIContent(text), GUI.skin.textArea, options); return text; }
        public static string PasswordField(string password, char maskChar, params GUILayoutOption[] options) { GUILayoutUtility.Place(new GUIContent(password), GUI.skin.textField, options); return password; }
        public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options) { GUILayoutUtility.Place(new GUIContent(""), GUI.skin.horizontalSlider, options); return value; }
        public static float VerticalSlider(float value, float topValue, float bottomValue, params GUILayoutOption[] options) { GUILayoutUtility.Place(new GUIContent(""), GUI.skin.verticalSlider, options); return value; }

        public static void Space(float pixels) { GUILayoutUtility.Advance(pixels); }
        /// <summary>
        /// Does nothing, so following controls are not pushed apart, unlike Unity, which shares
        /// leftover space among flexible spaces.
        /// </summary>
        public static void FlexibleSpace() { }

        public static void BeginArea(Rect screenRect) { GUILayoutUtility.Push(screenRect, false); }
        public static void BeginArea(Rect screenRect, string text) { GUILayoutUtility.Push(screenRect, false); }
        public static void BeginArea(Rect screenRect, GUIStyle style) { GUILayoutUtility.Push(screenRect, false); }
        public static void BeginArea(Rect screenRect, string text, GUIStyle style) { GUILayoutUtility.Push(screenRect, false); }
        public static void BeginArea(Rect screenRect, Texture image) { GUILayoutUtility.Push(screenRect, false); }
        public static void EndArea() { GUILayoutUtility.Pop(); }
        /// <summary>
        /// The style argument is ignored, so its padding and margin do not shift the group's
        /// cursor, unlike Unity.
        /// </summary>
        public static void BeginHorizontal(params GUILayoutOption[] options) { GUILayoutUtility.PushGroup(true); }
        public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] options) { GUILayoutUtility.PushGroup(true); }
        public static void BeginHorizontal(string text, GUIStyle style, params GUILayoutOption[] options) { GUILayoutUtility.PushGroup(true); }
        public static void EndHorizontal() { GUILayoutUtility.PopGroup(); }
        public static void BeginVertical(params GUILayoutOption[] options) { GUILayoutUtility.PushGroup(false); }
        public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { GUILayoutUtility.PushGroup(false); }
        public static void BeginVertical(string text, GUIStyle style, params GUILayoutOption[] options) { GUILayoutUtility.PushGroup(false); }
        public static void EndVertical() { GUILayoutUtility.PopGroup(); }
        /// <summary>
        /// No clipping or scrolling happens: the position comes back unchanged and the content is
        /// laid out as a plain vertical group.
        /// </summary>
        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { GUILayoutUtility.PushGroup(false); return scrollPosition; }
        public static Vector2 BeginScrollView(Vector2 scrollPosition, GUIStyle style, params GUILayoutOption[] options) { GUILayoutUtility.PushGroup(false); return scrollPosition; }
        public static Vector2 BeginScrollView(Vector2 scrollPosition, bool alwaysShowHorizontal, bool alwaysShowVertical, params GUILayoutOption[] options) { GUILayoutUtility.PushGroup(false); return scrollPosition; }
        public static Vector2 BeginScrollView(Vector2 scrollPosition, GUIStyle horizontalScrollbar, GUIStyle verticalScrollbar, params GUILayoutOption[] options) { GUILayoutUtility.PushGroup(false); return scrollPosition; }
        public static void EndScrollView() { GUILayoutUtility.PopGroup(); }
        /// <summary>
        /// As with GUI.Window, the window function is never called and the rect comes back
        /// unchanged.
        /// </summary>
        public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, string text, params GUILayoutOption[] options) => screenRect;
    }

    // A plain layout cursor: controls are placed one after another (rows or columns) so GetRect/GetLastRect give sizes; nothing is drawn.
    public class GUILayoutUtility
    {
        sealed class Group
        {
            public Rect area;
            public bool horizontal;
            public float cursorX, cursorY, lineExtent;
        }

        static readonly Stack<Group> s_groups = new Stack<Group>();
        static Rect s_last;
        static int s_frame = -1;

        static Group Current
        {
            get
            {
                // Rects are placed at once in a single pass, and the stack is reset only when
                // Time.frameCount changes, unlike Unity, which first runs a Layout event and
                // returns a placeholder rect during it; several OnGUI calls in one frame keep
                // moving the same cursor down.
                if (s_frame != Time.frameCount) { s_frame = Time.frameCount; s_groups.Clear(); }
                if (s_groups.Count == 0) s_groups.Push(new Group { area = new Rect(0f, 0f, Screen.width, Screen.height) });
                return s_groups.Peek();
            }
        }

        internal static void Push(Rect area, bool horizontal) { _ = Current; s_groups.Push(new Group { area = area, horizontal = horizontal, cursorX = area.x, cursorY = area.y }); }
        internal static void Pop() { if (s_groups.Count > 0) s_groups.Pop(); }

        internal static void PushGroup(bool horizontal)
        {
            Group g = Current;
            s_groups.Push(new Group { area = new Rect(g.cursorX, g.cursorY, g.area.xMax - g.cursorX, g.area.yMax - g.cursorY), horizontal = horizontal, cursorX = g.cursorX, cursorY = g.cursorY });
        }
        internal static void PopGroup()
        {
            if (s_groups.Count == 0) return;
            Group inner = s_groups.Pop();
            float w = (inner.horizontal ? inner.cursorX : inner.cursorX + inner.lineExtent) - inner.area.x;
            float h = (inner.horizontal ? inner.cursorY + inner.lineExtent : inner.cursorY) - inner.area.y;
            s_last = Place(new Vector2(Math.Max(w, 0f), Math.Max(h, 0f)));
        }

        internal static void Advance(float pixels)
        {
            Group g = Current;
            if (g.horizontal) g.cursorX += pixels; else g.cursorY += pixels;
        }

        static Rect Place(Vector2 size)
        {
            Group g = Current;
            Rect r = new Rect(g.cursorX, g.cursorY, size.x, size.y);
            if (g.horizontal) { g.cursorX += size.x; g.lineExtent = Math.Max(g.lineExtent, size.y); }
            else { g.cursorY += size.y; g.lineExtent = Math.Max(g.lineExtent, size.x); }
            return r;
        }

        internal static Rect Place(GUIContent content, GUIStyle style, GUILayoutOption[] options)
        {
            Vector2 size = (style ?? GUIStyle.none).CalcSize(content);
            // Vertical groups stretch a stretchWidth style to the rest of the row, so with the
            // default skin a 1920-wide screen gives a label at cursorX 0 a width of 1920.
            if (!Current.horizontal && (style == null || style.stretchWidth)) size.x = Math.Max(size.x, Current.area.xMax - Current.cursorX);
            if (options != null)
                foreach (GUILayoutOption o in options)
                {
                    // ExpandWidth and ExpandHeight options fall through this switch and have no
                    // effect, unlike Unity, which honours them.
                    switch (o.kind)
                    {
                        case GUILayoutOption.Kind.FixedWidth: size.x = (float)o.value; break;
                        case GUILayoutOption.Kind.FixedHeight: size.y = (float)o.value; break;
                        case GUILayoutOption.Kind.MinWidth: size.x = Math.Max(size.x, (float)o.value); break;
                        case GUILayoutOption.Kind.MaxWidth: size.x = Math.Min(size.x, (float)o.value); break;
                        case GUILayoutOption.Kind.MinHeight: size.y = Math.Max(size.y, (float)o.value); break;
                        case GUILayoutOption.Kind.MaxHeight: size.y = Math.Min(size.y, (float)o.value); break;
                    }
                }
            s_last = Place(size);
            return s_last;
        }

        public static Rect GetRect(GUIContent content, GUIStyle style) => Place(content, style, null);
        public static Rect GetRect(GUIContent content, GUIStyle style, params GUILayoutOption[] options) => Place(content, style, options);
        public static Rect GetRect(float width, float height) { s_last = Place(new Vector2(width, height)); return s_last; }
        /// <summary>
        /// The options are ignored here, unlike the content overload above and unlike Unity.
        /// </summary>
        public static Rect GetRect(float width, float height, params GUILayoutOption[] options) { s_last = Place(new Vector2(width, height)); return s_last; }
        public static Rect GetLastRect() => s_last;
    }

    public class GUIUtility
    {
        public static int hotControl { get; set; }
        public static int keyboardControl { get; set; }
        public static string systemCopyBuffer { get; set; } = "";
        /// <summary>
        /// Every call gives 0, unlike Unity, which hands out a distinct ID per control, so
        /// hotControl and keyboardControl can't tell controls apart in this stub.
        /// </summary>
        public static int GetControlID(FocusType focus) => 0;
        public static int GetControlID(int hint, FocusType focus) => 0;
        public static Vector2 GUIToScreenPoint(Vector2 guiPoint) => GUI.matrix.MultiplyPoint3x4(guiPoint);
        public static Vector2 ScreenToGUIPoint(Vector2 screenPoint) => GUI.matrix.inverse.MultiplyPoint3x4(screenPoint);
        public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint)
        {
            GUI.matrix = Matrix4x4.TRS(pivotPoint, Quaternion.identity, new Vector3(scale.x, scale.y, 1f))
                * Matrix4x4.TRS(-pivotPoint, Quaternion.identity, Vector3.one) * GUI.matrix;
        }
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
        {
            GUI.matrix = Matrix4x4.TRS(pivotPoint, Quaternion.Euler(0f, 0f, angle), Vector3.one)
                * Matrix4x4.TRS(-pivotPoint, Quaternion.identity, Vector3.one) * GUI.matrix;
        }
        /// <summary>
        /// Returns normally, unlike Unity, which throws ExitGUIException to stop the current GUI
        /// pass, so code after the call still runs here.
        /// </summary>
        public static void ExitGUI() { }
    }

    public enum FocusType { Passive = 2, Keyboard = 1 }
}
