// Stand-in for the NGUI UI plug-in (NGUITools): the plug-in can't be had here; object-tree helpers done on the engine stand-in, nothing drawn or played.
using System.Collections.Generic;
using UnityEngine;

public static class NGUITools
{
	public static Vector2 screenSize { get { return new Vector2(Screen.width, Screen.height); } }

	public static T AddMissingComponent<T>(this GameObject go) where T : Component
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		return comp;
	}

	public static GameObject AddChild(GameObject parent) { return AddChild(parent, true); }

	public static GameObject AddChild(GameObject parent, bool undo)
	{
		GameObject go = new GameObject();
		if (parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab);
		if (go != null && parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	public static T AddChild<T>(GameObject parent) where T : Component
	{
		GameObject go = AddChild(parent);
		// NGUI strips a leading "UI" from the type name (UILabel gives "Label"); here the full
		// type name is kept.
		go.name = typeof(T).Name;
		return go.AddComponent<T>();
	}

	public static T AddChild<T>(GameObject parent, T prefab) where T : Component
	{
		GameObject go = AddChild(parent, prefab.gameObject);
		return go != null ? go.GetComponent<T>() : null;
	}

	public static T AddChild<T>(Component parent, T prefab) where T : Component
	{
		return AddChild<T>(parent != null ? parent.gameObject : null, prefab);
	}

	public static T AddWidget<T>(GameObject go) where T : UIWidget
	{
		int depth = CalculateNextDepth(go);
		T widget = AddChild<T>(go);
		widget.width = 100;
		widget.height = 100;
		widget.depth = depth;
		return widget;
	}

	// Adds (or resizes) a collider matching the widgets under the object, as NGUI does for its event raycasts.
	public static void AddWidgetCollider(GameObject go) { AddWidgetCollider(go, false); }

	public static void AddWidgetCollider(GameObject go, bool considerInactive)
	{
		if (go == null) return;
		BoxCollider2D box2d = go.GetComponent<BoxCollider2D>();
		BoxCollider box = go.GetComponent<BoxCollider>();
		// NGUI adds a trigger collider, a 2D one when the layer's event camera is 2D; here a 3D
		// BoxCollider is always added, without setting isTrigger.
		if (box2d == null && box == null) box = go.AddComponent<BoxCollider>();
		UpdateWidgetCollider(go, considerInactive);
	}

	public static void UpdateWidgetCollider(GameObject go) { UpdateWidgetCollider(go, false); }

	public static void UpdateWidgetCollider(GameObject go, bool considerInactive)
	{
		if (go == null) return;
		// NGUI sizes the collider from the object's own UIWidget when it has one; here the
		// combined widget bounds are always used.
		Bounds b = NGUIMath.CalculateRelativeWidgetBounds(go.transform, considerInactive);
		BoxCollider box = go.GetComponent<BoxCollider>();
		if (box != null)
		{
			box.center = b.center;
			box.size = new Vector3(b.size.x, b.size.y, 0f);
			return;
		}
		BoxCollider2D box2d = go.GetComponent<BoxCollider2D>();
		if (box2d != null)
		{
			box2d.offset = b.center;
			box2d.size = new Vector2(b.size.x, b.size.y);
		}
	}

	public static Color ApplyPMA(Color c)
	{
		if (c.a != 1f)
		{
			c.r *= c.a;
			c.g *= c.a;
			c.b *= c.a;
		}
		return c;
	}

	public static bool GetActive(Behaviour mb) { return mb != null && mb.enabled && mb.gameObject.activeInHierarchy; }

	public static bool GetActive(GameObject go) { return go != null && go.activeInHierarchy; }

	public static void SetActive(GameObject go, bool state) { SetActive(go, state, true); }

	public static void SetActive(GameObject go, bool state, bool compatibilityMode)
	{
		if (go == null) return;
		go.SetActive(state);
		if (state) MarkParentAsChanged(go);
	}

	public static void SetActiveSelf(GameObject go, bool state)
	{
		if (go != null && go.activeSelf != state) go.SetActive(state);
	}

	public static void SetActiveChildren(GameObject go, bool state)
	{
		if (go == null) return;
		Transform t = go.transform;
		for (int i = 0; i < t.childCount; ++i) t.GetChild(i).gameObject.SetActive(state);
	}

	public static GameObject GetRoot(GameObject go)
	{
		if (go == null) return null;
		Transform t = go.transform;
		while (t.parent != null) t = t.parent;
		return t.gameObject;
	}

	public static T FindInParents<T>(GameObject go) where T : Component
	{
		if (go == null) return null;
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}

	public static T FindInParents<T>(Transform trans) where T : Component
	{
		return trans != null ? FindInParents<T>(trans.gameObject) : null;
	}

	public static bool IsChild(Transform parent, Transform child)
	{
		if (parent == null || child == null) return false;
		for (; child != null; child = child.parent) if (child == parent) return true;
		return false;
	}

	public static string GetHierarchy(GameObject obj)
	{
		if (obj == null) return "";
		string path = obj.name;
		for (Transform t = obj.transform.parent; t != null; t = t.parent) path = t.name + "\\" + path;
		return path;
	}

	/// <summary>
	/// NGUI destroys a Transform's GameObject, and destroys immediately outside play mode; here the
	/// object goes to Object.Destroy as given.
	/// </summary>
	public static void Destroy(Object obj)
	{
		if (obj == null) return;
		GameObject go = obj as GameObject;
		if (go != null) go.transform.parent = null;
		Object.Destroy(obj);
	}

	public static void DestroyImmediate(Object obj)
	{
		if (obj != null) Object.DestroyImmediate(obj);
	}

	public static void MarkParentAsChanged(GameObject go)
	{
		if (go == null) return;
		UIRect[] rects = go.GetComponentsInChildren<UIRect>();
		for (int i = 0; i < rects.Length; ++i) rects[i].ParentHasChanged();
	}

	public static int CalculateNextDepth(GameObject go)
	{
		if (go == null) return 0;
		int depth = -1;
		UIWidget[] widgets = go.GetComponentsInChildren<UIWidget>();
		for (int i = 0; i < widgets.Length; ++i) depth = Mathf.Max(depth, widgets[i].depth);
		return depth + 1;
	}

	public static int AdjustDepth(GameObject go, int adjustment)
	{
		if (go == null) return 0;
		UIPanel panel = go.GetComponent<UIPanel>();
		if (panel != null)
		{
			UIPanel[] panels = go.GetComponentsInChildren<UIPanel>(true);
			for (int i = 0; i < panels.Length; ++i) panels[i].depth = panels[i].depth + adjustment;
			return 1;
		}
		// NGUI returns 0 and changes nothing when no UIPanel is on the object or above it; here
		// the widgets are always adjusted.
		UIWidget[] widgets = go.GetComponentsInChildren<UIWidget>(true);
		for (int i = 0; i < widgets.Length; ++i) widgets[i].depth = widgets[i].depth + adjustment;
		return 2;
	}

	/// <summary>
	/// NGUI renormalises depths after this shift; here they stay shifted by 1000 on each call.
	/// </summary>
	public static void BringForward(GameObject go) { AdjustDepth(go, 1000); }

	public static void PushBack(GameObject go) { AdjustDepth(go, -1000); }

	public static void NormalizeDepths() { NormalizeWidgetDepths(); NormalizePanelDepths(); }

	public static void NormalizeWidgetDepths()
	{
		UIWidget[] list = Object.FindObjectsOfType<UIWidget>();
		System.Array.Sort(list, (a, b) => a.depth.CompareTo(b.depth));
		int start = 0, lastDepth = list.Length > 0 ? list[0].depth : 0;
		for (int i = 0; i < list.Length; ++i)
		{
			if (list[i].depth != lastDepth) { lastDepth = list[i].depth; ++start; }
			list[i].depth = start;
		}
	}

	public static void NormalizePanelDepths()
	{
		UIPanel[] list = Object.FindObjectsOfType<UIPanel>();
		System.Array.Sort(list, (a, b) => a.depth.CompareTo(b.depth));
		int start = 0, lastDepth = list.Length > 0 ? list[0].depth : 0;
		for (int i = 0; i < list.Length; ++i)
		{
			if (list[i].depth != lastDepth) { lastDepth = list[i].depth; ++start; }
			list[i].depth = start;
		}
	}

	public static string GetFuncName(object obj, string method)
	{
		if (obj == null) return "<null>";
		string type = obj.GetType().ToString();
		int period = type.LastIndexOf('/');
		if (period > 0) type = type.Substring(period + 1);
		return string.IsNullOrEmpty(method) ? type : type + "/" + method;
	}
}
