// Stand-in for the NGUI UI plug-in (UIPanel): the plug-in can't be had here; keeps alpha, depth and clipping values, computes the clip region; draws nothing.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps a panel's alpha, depth and clipping values, derives its clip rectangle, corners and
/// constrain offset from them, and keeps enabled panels in list.
/// </summary>
public class UIPanel : UIRect
{
	public enum Clipping { None, TextureMask, SoftClip, ConstrainButDontClip }

	public static List<UIPanel> list = new List<UIPanel>();

	[SerializeField] float mAlpha = 1f;
	[SerializeField] int mDepth = 0;
	[SerializeField] int mSortingOrder = 0;
	[SerializeField] Clipping mClipping = Clipping.None;
	[SerializeField] Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);
	[SerializeField] Vector2 mClipSoftness = new Vector2(4f, 4f);
	[SerializeField] Vector2 mClipOffset = Vector2.zero;

	public int startingRenderQueue = 3000;

	public override float alpha
	{
		get { return mAlpha; }
		set
		{
			float val = Mathf.Clamp01(value);
			if (mAlpha != val) { mAlpha = val; MarkAsChanged(); }
		}
	}

	public override float CalculateFinalAlpha(int frameID)
	{
		UIRect p = parent;
		return p != null ? p.CalculateFinalAlpha(frameID) * mAlpha : mAlpha;
	}

	public int depth
	{
		get { return mDepth; }
		set { if (mDepth != value) { mDepth = value; MarkAsChanged(); } }
	}

	public int sortingOrder
	{
		get { return mSortingOrder; }
		set { mSortingOrder = value; }
	}

	public Clipping clipping
	{
		get { return mClipping; }
		set { if (mClipping != value) { mClipping = value; MarkAsChanged(); } }
	}

	public bool hasClipping { get { return mClipping == Clipping.SoftClip || mClipping == Clipping.TextureMask; } }

	/// <summary>
	/// Only this panel's own clipping counts in this stub, unlike NGUI, where clipping on parent
	/// panels also counts.
	/// </summary>
	public bool hasCumulativeClipping { get { return hasClipping; } }

	// Centre x, y and size z, w of the clip rectangle in the panel's local space, before clipOffset.
	public Vector4 baseClipRegion
	{
		get { return mClipRange; }
		set { if (mClipRange != value) { mClipRange = value; MarkAsChanged(); } }
	}

	public Vector2 clipOffset
	{
		get { return mClipOffset; }
		set { if (mClipOffset != value) { mClipOffset = value; MarkAsChanged(); } }
	}

	public Vector2 clipSoftness
	{
		get { return mClipSoftness; }
		set { mClipSoftness = value; }
	}

	// The clip rectangle with clipOffset applied; without clipping it is the screen around the panel's origin.
	public Vector4 finalClipRegion
	{
		get
		{
			if (mClipping == Clipping.None)
			{
				Vector2 size = GetViewSize();
				return new Vector4(mClipOffset.x, mClipOffset.y, size.x, size.y);
			}
			return new Vector4(mClipRange.x + mClipOffset.x, mClipRange.y + mClipOffset.y, mClipRange.z, mClipRange.w);
		}
	}

	public Vector2 GetViewSize()
	{
		if (mClipping != Clipping.None) return new Vector2(mClipRange.z, mClipRange.w);
		UIRoot rt = root;
		float adj = rt != null ? rt.pixelSizeAdjustment : 1f;
		return new Vector2(Screen.width * adj, Screen.height * adj);
	}

	public override Vector3[] localCorners
	{
		get
		{
			Vector4 cr = finalClipRegion;
			float x0 = cr.x - 0.5f * cr.z, y0 = cr.y - 0.5f * cr.w;
			float x1 = x0 + cr.z, y1 = y0 + cr.w;
			return new Vector3[] { new Vector3(x0, y0, 0f), new Vector3(x0, y1, 0f), new Vector3(x1, y1, 0f), new Vector3(x1, y0, 0f) };
		}
	}

	public override Vector3[] worldCorners
	{
		get
		{
			Vector3[] c = localCorners;
			Transform t = transform;
			for (int i = 0; i < 4; ++i) c[i] = t.TransformPoint(c[i]);
			return c;
		}
	}

	// Offset that moves a rectangle (in panel space) inside the clip region; a larger rectangle keeps its top-left edge in.
	public Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max)
	{
		Vector4 cr = finalClipRegion;
		float cx0 = cr.x - 0.5f * cr.z, cx1 = cr.x + 0.5f * cr.z;
		float cy0 = cr.y - 0.5f * cr.w, cy1 = cr.y + 0.5f * cr.w;
		Vector3 offset = Vector3.zero;
		if (max.x - min.x <= cx1 - cx0)
		{
			if (min.x < cx0) offset.x = cx0 - min.x;
			else if (max.x > cx1) offset.x = cx1 - max.x;
		}
		else
		{
			if (min.x > cx0) offset.x = cx0 - min.x;
			else if (max.x < cx1) offset.x = cx1 - max.x;
		}
		if (max.y - min.y <= cy1 - cy0)
		{
			if (max.y > cy1) offset.y = cy1 - max.y;
			else if (min.y < cy0) offset.y = cy0 - min.y;
		}
		else
		{
			if (max.y < cy1) offset.y = cy1 - max.y;
			else if (min.y > cy0) offset.y = cy0 - min.y;
		}
		return offset;
	}

	public void Refresh() { MarkAsChanged(); }

	/// <summary>
	/// Empty in this stub, so nothing is rebuilt, unlike NGUI, where this rebuilds the panels' draw
	/// calls.
	/// </summary>
	public void RebuildAllDrawCalls() { }

	protected virtual void OnEnable() { if (!list.Contains(this)) list.Add(this); }

	protected virtual void OnDisable() { list.Remove(this); }
}
