// Stand-in for the NGUI UI plug-in (UIProgressBar): the plug-in can't be had here; value 0..1 (snapped to numberOfSteps), onChange with UIProgressBar.current set, shown as the foreground widget's fill/draw region.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : UIWidgetContainer
{
	public enum FillDirection { LeftToRight, RightToLeft, BottomToTop, TopToBottom }

	public static UIProgressBar current;

	public Transform thumb;
	[SerializeField] protected UIWidget mBG;
	[SerializeField] protected UIWidget mFG;
	[SerializeField] protected float mValue = 1f;
	[SerializeField] protected FillDirection mFill = FillDirection.LeftToRight;
	public int numberOfSteps = 0;
	public List<NGUIEventDelegate> onChange = new List<NGUIEventDelegate>();

	[System.NonSerialized] protected bool mStarted;

	public UIWidget foregroundWidget
	{
		get { return mFG; }
		set { if (mFG != value) { mFG = value; ForceUpdate(); } }
	}

	public UIWidget backgroundWidget
	{
		get { return mBG; }
		set { if (mBG != value) { mBG = value; ForceUpdate(); } }
	}

	public FillDirection fillDirection
	{
		get { return mFill; }
		set { if (mFill != value) { mFill = value; ForceUpdate(); } }
	}

	public float value
	{
		get
		{
			if (numberOfSteps > 1) return Mathf.Round(mValue * (numberOfSteps - 1)) / (numberOfSteps - 1);
			return mValue;
		}
		set { Set(value, true); }
	}

	public float alpha
	{
		get
		{
			if (mFG != null) return mFG.alpha;
			if (mBG != null) return mBG.alpha;
			return 1f;
		}
		set
		{
			if (mFG != null) mFG.alpha = value;
			if (mBG != null) mBG.alpha = value;
			if (thumb != null)
			{
				UIWidget w = thumb.GetComponent<UIWidget>();
				if (w != null) w.alpha = value;
			}
		}
	}

	protected void Set(float input, bool notify)
	{
		float val = Mathf.Clamp01(input);
		if (mValue == val) return;
		float before = value;
		mValue = val;
		if (notify && before != value)
		{
			UIProgressBar prev = current;
			current = this;
			try
			{
				NGUIEventDelegate.Execute(onChange);
			}
			finally
			{
				current = prev;
			}
		}
		ForceUpdate();
	}

	protected virtual void Start()
	{
		mStarted = true;
		ForceUpdate();
	}

	// Shows the value: a filled sprite gets it as fill amount, any other foreground widget as its draw region.
	public virtual void ForceUpdate()
	{
		// The thumb is never moved here. NGUI's ForceUpdate also places the thumb at the current
		// value.
		if (mFG == null) return;
		float v = value;
		UIBasicSprite sp = mFG as UIBasicSprite;
		bool horizontal = mFill == FillDirection.LeftToRight || mFill == FillDirection.RightToLeft;
		bool inverted = mFill == FillDirection.RightToLeft || mFill == FillDirection.TopToBottom;
		if (sp != null && sp.type == UIBasicSprite.Type.Filled)
		{
			sp.fillDirection = horizontal ? UIBasicSprite.FillDirection.Horizontal : UIBasicSprite.FillDirection.Vertical;
			sp.invert = inverted;
			sp.fillAmount = v;
		}
		else if (horizontal)
		{
			mFG.drawRegion = inverted ? new Vector4(1f - v, 0f, 1f, 1f) : new Vector4(0f, 0f, v, 1f);
		}
		else
		{
			mFG.drawRegion = inverted ? new Vector4(0f, 1f - v, 1f, 1f) : new Vector4(0f, 0f, 1f, v);
		}
	}
}
