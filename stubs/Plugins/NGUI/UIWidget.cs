// Stand-in for the NGUI UI plug-in (UIWidget): the plug-in can't be had here; keeps colour, alpha, depth, size and pivot, computes corners; draws nothing.
using UnityEngine;

public class UIWidget : UIRect
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected Pivot mPivot = Pivot.Center;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;
	[SerializeField] protected int mDepth = 0;

	public bool autoResizeBoxCollider = false;

	// Set when something visible changed; nothing is rebuilt from it here.
	[System.NonSerialized] public bool mChanged = true;

	// Nothing is drawn, so no widget ever gets a draw call.
	[System.NonSerialized] public UIDrawCall drawCall;

	// Part of the widget that is drawn (x0, y0, x1, y1 in 0..1), as progress bars set it.
	public Vector4 drawRegion = new Vector4(0f, 0f, 1f, 1f);

	[System.NonSerialized] Material mMat;
	[System.NonSerialized] Texture mTex;
	[System.NonSerialized] Shader mShader;

	public UIPanel panel
	{
		get { return NGUITools.FindInParents<UIPanel>(gameObject); }
	}

	public Color color
	{
		get { return mColor; }
		set
		{
			if (mColor != value)
			{
				mColor = value;
				MarkAsChanged();
			}
		}
	}

	public override float alpha
	{
		get { return mColor.a; }
		set
		{
			if (mColor.a != value)
			{
				mColor.a = value;
				MarkAsChanged();
			}
		}
	}

	public override float CalculateFinalAlpha(int frameID)
	{
		UIRect p = parent;
		return p != null ? p.CalculateFinalAlpha(frameID) * mColor.a : mColor.a;
	}

	public bool isVisible { get { return enabled && gameObject.activeInHierarchy && finalAlpha > 0.001f; } }

	public Pivot pivot
	{
		get { return mPivot; }
		set
		{
			if (mPivot == value) return;
			// keep the widget where it is on screen: move the transform by the pivot shift
			Vector3 before = localCorners[0];
			mPivot = value;
			Vector3 after = localCorners[0];
			Transform t = transform;
			Vector3 shift = before - after;
			t.localPosition = t.localPosition + Vector3.Scale(shift, t.localScale);
			MarkAsChanged();
		}
	}

	public Vector2 pivotOffset { get { return NGUIMath.GetPivotOffset(mPivot); } }

	public int depth
	{
		get { return mDepth; }
		set
		{
			if (mDepth != value)
			{
				mDepth = value;
				MarkAsChanged();
			}
		}
	}

	public virtual int minWidth { get { return 2; } }
	public virtual int minHeight { get { return 2; } }

	public int width
	{
		get { return mWidth; }
		set
		{
			int v = Mathf.Max(value, minWidth);
			if (mWidth != v)
			{
				mWidth = v;
				OnSizeChanged();
			}
		}
	}

	public int height
	{
		get { return mHeight; }
		set
		{
			int v = Mathf.Max(value, minHeight);
			if (mHeight != v)
			{
				mHeight = v;
				OnSizeChanged();
			}
		}
	}

	void OnSizeChanged()
	{
		MarkAsChanged();
		if (autoResizeBoxCollider) ResizeCollider();
	}

	public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }

	public Vector3 localCenter
	{
		get
		{
			Vector3[] c = localCorners;
			return Vector3.Lerp(c[0], c[2], 0.5f);
		}
	}

	public Vector3 worldCenter { get { return transform.TransformPoint(localCenter); } }

	// x0, y0, x1, y1 of the drawn area in local space.
	public virtual Vector4 drawingDimensions
	{
		get
		{
			Vector2 po = pivotOffset;
			float x0 = -po.x * mWidth, y0 = -po.y * mHeight;
			return new Vector4(x0 + drawRegion.x * mWidth, y0 + drawRegion.y * mHeight,
				x0 + drawRegion.z * mWidth, y0 + drawRegion.w * mHeight);
		}
	}

	// Bottom-left, top-left, top-right, bottom-right, in local space.
	public override Vector3[] localCorners
	{
		get
		{
			Vector2 po = pivotOffset;
			float x0 = -po.x * mWidth, y0 = -po.y * mHeight;
			float x1 = x0 + mWidth, y1 = y0 + mHeight;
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

	public virtual Material material
	{
		get { return mMat; }
		set { if (mMat != value) { mMat = value; MarkAsChanged(); } }
	}

	public virtual Texture mainTexture
	{
		get { Material m = material; return m != null ? m.mainTexture : mTex; }
		set { if (mTex != value) { mTex = value; MarkAsChanged(); } }
	}

	public virtual Shader shader
	{
		get { Material m = material; return m != null ? m.shader : mShader; }
		set { mShader = value; MarkAsChanged(); }
	}

	public bool hasBoxCollider
	{
		get { return GetComponent<BoxCollider>() != null || GetComponent<BoxCollider2D>() != null; }
	}

	public override void MarkAsChanged() { mChanged = true; }

	public void SetDimensions(int w, int h)
	{
		width = w;
		height = h;
	}

	// Places and sizes the widget so its rectangle is (x, y, width, height) in the parent's space, x/y being the bottom-left corner.
	public void SetRect(float x, float y, float width, float height)
	{
		Vector2 po = pivotOffset;
		int w = Mathf.Max(Mathf.RoundToInt(width), minWidth);
		int h = Mathf.Max(Mathf.RoundToInt(height), minHeight);
		float fx = Mathf.Lerp(x, x + w, po.x);
		float fy = Mathf.Lerp(y, y + h, po.y);
		Transform t = transform;
		t.localPosition = new Vector3(fx, fy, t.localPosition.z);
		SetDimensions(w, h);
	}

	public virtual void MakePixelPerfect()
	{
		Transform t = transform;
		Vector3 pos = t.localPosition;
		pos.x = Mathf.Round(pos.x);
		pos.y = Mathf.Round(pos.y);
		pos.z = Mathf.Round(pos.z);
		t.localPosition = pos;
		Vector3 ls = t.localScale;
		t.localScale = new Vector3(Mathf.Sign(ls.x), Mathf.Sign(ls.y), 1f);
	}

	public void ResizeCollider()
	{
		Vector3[] c = localCorners;
		Vector3 center = Vector3.Lerp(c[0], c[2], 0.5f);
		Vector3 size = c[2] - c[0];
		BoxCollider box = GetComponent<BoxCollider>();
		if (box != null)
		{
			box.center = center;
			box.size = new Vector3(size.x, size.y, box.size.z);
			return;
		}
		BoxCollider2D box2d = GetComponent<BoxCollider2D>();
		if (box2d != null)
		{
			box2d.offset = center;
			box2d.size = new Vector2(size.x, size.y);
		}
	}

	// Geometry callback of NGUI; nothing is drawn here, so nobody calls it.
	public virtual void OnFill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols) { }
}
