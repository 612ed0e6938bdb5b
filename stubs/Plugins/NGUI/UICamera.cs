// Stand-in for the NGUI UI plug-in (UICamera): the plug-in can't be had here; nothing is rendered or ray-cast, so the host or a test sends touches to a given object with SimulateClick/SimulatePress/SimulateDrag/SimulateHover, and the NGUI messages (OnPress, OnClick, OnDrag...) go out by SendMessage.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public enum ControlScheme { Mouse, Touch, Controller }
	public enum EventType { World_3D, UI_3D, World_2D, UI_2D }

	public class MouseOrTouch
	{
		public Vector2 pos;
		public Vector2 lastPos;
		public Vector2 delta;
		public Vector2 totalDelta;
		public Camera pressedCam;
		public GameObject last;
		public GameObject current;
		public GameObject pressed;
		public GameObject dragged;
		public float pressTime = 0f;
		public float clickTime = 0f;
		public bool touchBegan = true;
		public bool pressStarted = false;
		public bool dragStarted = false;

		public bool isOverUI { get { return current != null && NGUITools.FindInParents<UIRoot>(current) != null; } }
	}

	public static List<UICamera> list = new List<UICamera>();

	public static ControlScheme currentScheme = ControlScheme.Touch;
	public static UICamera current = null;
	public static Camera currentCamera = null;
	public static int currentTouchID = -100;
	public static MouseOrTouch currentTouch = null;
	public static MouseOrTouch controller = new MouseOrTouch();
	public static Vector2 lastTouchPosition = Vector2.zero;
	public static bool isDragging = false;
	public static GameObject fallThrough;
	public static GameObject genericEventHandler;

	static GameObject mHover;
	static GameObject mSelected;
	static int mTouchCount;
	static bool mNotifying;

	public EventType eventType = EventType.UI_3D;
	public bool useMouse = true;
	public bool useTouch = true;
	public bool useKeyboard = true;
	public bool useController = true;
	public bool allowMultiTouch = true;

	public Camera cachedCamera { get { return GetComponent<Camera>(); } }

	public static UICamera eventHandler { get { return list.Count > 0 ? list[0] : null; } }

	public static Camera mainCamera { get { UICamera c = eventHandler; return c != null ? c.cachedCamera : null; } }

	public static int touchCount { get { return mTouchCount; } }

	public static bool inputHasFocus { get { return UIInput.selection != null; } }

	public static GameObject hoveredObject
	{
		get { return mHover; }
		set
		{
			if (mHover == value) return;
			if (mHover != null) Notify(mHover, "OnHover", false);
			mHover = value;
			if (mHover != null) Notify(mHover, "OnHover", true);
		}
	}

	public static GameObject selectedObject
	{
		get { return mSelected; }
		set
		{
			if (mSelected == value) return;
			if (mSelected != null) Notify(mSelected, "OnSelect", false);
			mSelected = value;
			if (mSelected != null) Notify(mSelected, "OnSelect", true);
		}
	}

	// Sends funcName (with obj as its argument) to every script on go, and to the generic event handler.
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (mNotifying) return;
		mNotifying = true;
		try
		{
			if (go != null && go.activeInHierarchy)
			{
				go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
				if (genericEventHandler != null && genericEventHandler != go)
					genericEventHandler.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
			}
		}
		finally
		{
			mNotifying = false;
		}
	}

	static MouseOrTouch BeginTouch(GameObject go, Vector2 pos)
	{
		MouseOrTouch t = new MouseOrTouch();
		t.pos = t.lastPos = pos;
		t.current = t.last = go;
		t.pressTime = Time.unscaledTime;
		currentTouch = t;
		currentTouchID = 0;
		currentScheme = ControlScheme.Touch;
		current = eventHandler;
		currentCamera = mainCamera;
		lastTouchPosition = pos;
		return t;
	}

	static void EndTouch()
	{
		currentTouch = null;
		currentTouchID = -100;
		current = null;
	}

	static GameObject Target(GameObject go) { return go != null ? go : fallThrough; }

	// Press (pressed = true) or release (false) on go, as a finger touching the object would; null means the empty background (fallThrough).
	public static void SimulatePress(GameObject go, bool pressed) { SimulatePress(go, pressed, Vector2.zero); }

	public static void SimulatePress(GameObject go, bool pressed, Vector2 screenPos)
	{
		go = Target(go);
		MouseOrTouch t = BeginTouch(go, screenPos);
		try
		{
			if (pressed)
			{
				t.pressed = go;
				t.pressStarted = true;
				mTouchCount = 1;
				Notify(go, "OnPress", true);
				selectedObject = go;
			}
			else
			{
				mTouchCount = 0;
				Notify(go, "OnPress", false);
			}
		}
		finally
		{
			EndTouch();
		}
	}

	// A full tap on go: OnPress(true), OnSelect, OnPress(false), then OnClick; null means the empty background (fallThrough).
	public static void SimulateClick(GameObject go) { SimulateClick(go, Vector2.zero); }

	public static void SimulateClick(GameObject go, Vector2 screenPos)
	{
		go = Target(go);
		MouseOrTouch t = BeginTouch(go, screenPos);
		try
		{
			t.pressed = go;
			t.pressStarted = true;
			mTouchCount = 1;
			Notify(go, "OnPress", true);
			selectedObject = go;
			mTouchCount = 0;
			Notify(go, "OnPress", false);
			t.clickTime = Time.unscaledTime;
			Notify(go, "OnClick", null);
		}
		finally
		{
			mTouchCount = 0;
			EndTouch();
		}
	}

	// A drag starting on go by delta screen pixels in the given number of steps: OnPress(true), OnDragStart, OnDrag(step) x steps, OnDragEnd, OnPress(false).
	public static void SimulateDrag(GameObject go, Vector2 delta) { SimulateDrag(go, delta, 1, Vector2.zero); }

	public static void SimulateDrag(GameObject go, Vector2 delta, int steps) { SimulateDrag(go, delta, steps, Vector2.zero); }

	public static void SimulateDrag(GameObject go, Vector2 delta, int steps, Vector2 startPos)
	{
		go = Target(go);
		if (steps < 1) steps = 1;
		MouseOrTouch t = BeginTouch(go, startPos);
		try
		{
			t.pressed = go;
			t.dragged = go;
			t.pressStarted = true;
			mTouchCount = 1;
			Notify(go, "OnPress", true);
			selectedObject = go;
			t.dragStarted = true;
			isDragging = true;
			Notify(go, "OnDragStart", null);
			Vector2 step = delta / steps;
			for (int i = 0; i < steps; ++i)
			{
				t.lastPos = t.pos;
				t.pos += step;
				t.delta = step;
				t.totalDelta += step;
				lastTouchPosition = t.pos;
				Notify(go, "OnDrag", step);
			}
			isDragging = false;
			Notify(go, "OnDragEnd", null);
			mTouchCount = 0;
			Notify(go, "OnPress", false);
		}
		finally
		{
			isDragging = false;
			mTouchCount = 0;
			EndTouch();
		}
	}

	// Moves the (mouse) hover onto go: OnHover(false) to the old object, OnHover(true) to the new one.
	public static void SimulateHover(GameObject go) { hoveredObject = go; }

	protected virtual void OnEnable() { if (!list.Contains(this)) list.Add(this); }

	protected virtual void OnDisable() { list.Remove(this); }
}
