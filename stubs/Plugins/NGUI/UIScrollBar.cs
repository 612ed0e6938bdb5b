// Stand-in for the NGUI UI plug-in (UIScrollBar): the plug-in can't be had here; value plus bar size kept, the foreground widget's draw region shows both.
using UnityEngine;

public class UIScrollBar : UISlider
{
	[SerializeField] protected float mSize = 1f;

	public float barSize
	{
		get { return mSize; }
		set
		{
			float val = Mathf.Clamp01(value);
			if (mSize != val)
			{
				mSize = val;
				ForceUpdate();
			}
		}
	}

	public override void ForceUpdate()
	{
		if (mFG == null) return;
		float start = (1f - mSize) * value;
		bool horizontal = mFill == FillDirection.LeftToRight || mFill == FillDirection.RightToLeft;
		if (mFill == FillDirection.RightToLeft || mFill == FillDirection.TopToBottom) start = 1f - mSize - start;
		mFG.drawRegion = horizontal ? new Vector4(start, 0f, start + mSize, 1f) : new Vector4(0f, 1f - start - mSize, 1f, 1f - start);
	}
}
