// Stand-in for the NGUI UI plug-in (UIGrid): the plug-in can't be had here; Reposition places the (active) children in cells by cellWidth/cellHeight, arrangement, maxPerLine, sorting and pivot.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : UIWidgetContainer
{
	public delegate void OnReposition();

	public enum Arrangement { Horizontal, Vertical, CellSnap }
	public enum Sorting { None, Alphabetic, Horizontal, Vertical, Custom }

	public Arrangement arrangement = Arrangement.Horizontal;
	public Sorting sorting = Sorting.None;
	public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool animateSmoothly = false;
	public bool hideInactive = false;
	public bool keepWithinPanel = false;
	public OnReposition onReposition;
	public Comparison<Transform> onCustomSort;

	[System.NonSerialized] protected bool mReposition = false;
	[System.NonSerialized] protected bool mInitDone = false;

	public bool repositionNow { set { if (value) { mReposition = true; enabled = true; } } }

	// The children to place, in placing order.
	public List<Transform> GetChildList()
	{
		Transform myTrans = transform;
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < myTrans.childCount; ++i)
		{
			Transform t = myTrans.GetChild(i);
			if (!hideInactive || (t != null && t.gameObject.activeSelf)) list.Add(t);
		}
		if (sorting != Sorting.None && arrangement != Arrangement.CellSnap)
		{
			if (sorting == Sorting.Alphabetic) StableSort(list, SortByName);
			else if (sorting == Sorting.Horizontal) StableSort(list, SortHorizontal);
			else if (sorting == Sorting.Vertical) StableSort(list, SortVertical);
			else if (onCustomSort != null) StableSort(list, onCustomSort);
			else Sort(list);
		}
		return list;
	}

	/// <summary>
	/// Insertion sort keeps equal items in child order; NGUI's UIGrid sorts with List.Sort, which
	/// is not stable, so ties may come out in another order there.
	/// </summary>
	static void StableSort(List<Transform> list, Comparison<Transform> cmp)
	{
		for (int i = 1; i < list.Count; ++i)
		{
			Transform v = list[i];
			int j = i - 1;
			while (j >= 0 && cmp(list[j], v) > 0) { list[j + 1] = list[j]; --j; }
			list[j + 1] = v;
		}
	}

	public Transform GetChild(int index)
	{
		List<Transform> list = GetChildList();
		return index < list.Count ? list[index] : null;
	}

	public int GetIndex(Transform trans) { return GetChildList().IndexOf(trans); }

	public void AddChild(Transform trans) { AddChild(trans, true); }

	public void AddChild(Transform trans, bool sort)
	{
		if (trans == null) return;
		trans.parent = transform;
		Reposition();
	}

	public bool RemoveChild(Transform t)
	{
		if (t == null || t.parent != transform) return false;
		t.parent = null;
		Reposition();
		return true;
	}

	public static int SortByName(Transform a, Transform b) { return string.CompareOrdinal(a.name, b.name); }
	public static int SortHorizontal(Transform a, Transform b) { return a.localPosition.x.CompareTo(b.localPosition.x); }
	public static int SortVertical(Transform a, Transform b) { return b.localPosition.y.CompareTo(a.localPosition.y); }

	protected virtual void Sort(List<Transform> list) { }

	protected virtual void Init() { mInitDone = true; }

	protected virtual void Start()
	{
		if (!mInitDone) Init();
		Reposition();
	}

	/// <summary>
	/// Stays enabled and acts only when repositionNow was set; NGUI's UIGrid repositions in Update
	/// and then disables itself.
	/// </summary>
	protected virtual void Update()
	{
		if (mReposition) Reposition();
	}

	public virtual void Reposition()
	{
		if (!mInitDone) Init();
		mReposition = false;
		List<Transform> list = GetChildList();
		ResetPosition(list);
		// keepWithinPanel is never acted on here; NGUI's UIGrid then keeps the content within its
		// scroll view's panel.
		if (onReposition != null) onReposition();
	}

	protected virtual void ResetPosition(List<Transform> list)
	{
		mReposition = false;
		int x = 0, y = 0, maxX = 0, maxY = 0;
		for (int i = 0; i < list.Count; ++i)
		{
			Transform t = list[i];
			Vector3 pos = t.localPosition;
			float depth = pos.z;
			if (arrangement == Arrangement.CellSnap)
			{
				if (cellWidth > 0) pos.x = Mathf.Round(pos.x / cellWidth) * cellWidth;
				if (cellHeight > 0) pos.y = Mathf.Round(pos.y / cellHeight) * cellHeight;
			}
			else if (arrangement == Arrangement.Horizontal)
				pos = new Vector3(cellWidth * x, -cellHeight * y, depth);
			else
				pos = new Vector3(cellWidth * y, -cellHeight * x, depth);
			// Set at once; with animateSmoothly on, NGUI's UIGrid moves children there with
			// SpringPosition.
			t.localPosition = pos;

			maxX = Mathf.Max(maxX, x);
			maxY = Mathf.Max(maxY, y);
			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}

		// shift everything so the block sits on the pivot
		if (pivot != UIWidget.Pivot.TopLeft && arrangement != Arrangement.CellSnap)
		{
			Vector2 po = NGUIMath.GetPivotOffset(pivot);
			float fx, fy;
			if (arrangement == Arrangement.Horizontal)
			{
				fx = Mathf.Lerp(0f, maxX * cellWidth, po.x);
				fy = Mathf.Lerp(-maxY * cellHeight, 0f, po.y);
			}
			else
			{
				fx = Mathf.Lerp(0f, maxY * cellWidth, po.x);
				fy = Mathf.Lerp(-maxX * cellHeight, 0f, po.y);
			}
			for (int i = 0; i < list.Count; ++i)
			{
				Transform t = list[i];
				Vector3 pos = t.localPosition;
				pos.x -= fx;
				pos.y -= fy;
				t.localPosition = pos;
			}
		}
	}
}
