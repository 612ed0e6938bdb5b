// Stand-in for the NGUI UI plug-in (UIButtonColor): the plug-in can't be had here; tints the target widget for the normal/hover/pressed/disabled states (at once, no fade).
using UnityEngine;

public class UIButtonColor : UIWidgetContainer
{
	public enum State { Normal, Hover, Pressed, Disabled }

	public GameObject tweenTarget;
	public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
	public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
	public Color disabledColor = Color.grey;
	public float duration = 0.2f;

	[System.NonSerialized] protected Color mStartingColor;
	[System.NonSerialized] protected Color mDefaultColor;
	[System.NonSerialized] protected bool mInitDone = false;
	[System.NonSerialized] protected State mState = State.Normal;
	[System.NonSerialized] protected UIWidget mWidget;

	public State state
	{
		get { return mState; }
		set { SetState(value, false); }
	}

	public Color defaultColor
	{
		get
		{
			if (!mInitDone) OnInit();
			return mDefaultColor;
		}
		set
		{
			if (!mInitDone) OnInit();
			mDefaultColor = value;
			if (mState == State.Normal) ApplyColor(value);
		}
	}

	public virtual bool isEnabled
	{
		get { return enabled; }
		set { enabled = value; }
	}

	public void ResetDefaultColor() { defaultColor = mStartingColor; }

	protected virtual void OnInit()
	{
		mInitDone = true;
		if (tweenTarget == null) tweenTarget = gameObject;
		mWidget = tweenTarget.GetComponent<UIWidget>();
		// Only a UIWidget on the target gives the starting colour, else white; NGUI's
		// UIButtonColor also reads a Renderer's material colour or a Light.
		mDefaultColor = mWidget != null ? mWidget.color : Color.white;
		mStartingColor = mDefaultColor;
	}

	protected virtual void Start()
	{
		if (!mInitDone) OnInit();
		if (!isEnabled) SetState(State.Disabled, true);
	}

	protected virtual void OnHover(bool isOver)
	{
		if (!isEnabled) return;
		if (!mInitDone) OnInit();
		SetState(isOver ? State.Hover : State.Normal, false);
	}

	protected virtual void OnPress(bool isPressed)
	{
		if (!isEnabled) return;
		if (!mInitDone) OnInit();
		SetState(isPressed ? State.Pressed : State.Normal, false);
	}

	protected virtual void OnDragOver() { if (isEnabled) SetState(State.Pressed, false); }

	protected virtual void OnDragOut() { if (isEnabled) SetState(State.Normal, false); }

	public virtual void SetState(State state, bool instant)
	{
		if (!mInitDone) OnInit();
		if (mState == state) return;
		mState = state;
		// Colour changes at once whatever instant says, and duration is never read; NGUI's
		// UIButtonColor fades to the new colour over duration with TweenColor unless instant is
		// true.
		UpdateColor(instant);
	}

	public void UpdateColor(bool instant)
	{
		switch (mState)
		{
			case State.Hover: ApplyColor(hover); break;
			case State.Pressed: ApplyColor(pressed); break;
			case State.Disabled: ApplyColor(disabledColor); break;
			default: ApplyColor(mDefaultColor); break;
		}
	}

	void ApplyColor(Color c)
	{
		if (mWidget == null && tweenTarget != null) mWidget = tweenTarget.GetComponent<UIWidget>();
		if (mWidget != null) mWidget.color = c;
	}
}
