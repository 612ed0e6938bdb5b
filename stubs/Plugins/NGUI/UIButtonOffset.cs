// Stand-in for the NGUI UI plug-in (UIButtonOffset): the plug-in can't be had here; moves the target by the hover/pressed offset at once (no tween).
using UnityEngine;

public class UIButtonOffset : MonoBehaviour
{
	public Transform tweenTarget;
	public Vector3 hover = Vector3.zero;
	public Vector3 pressed = new Vector3(2f, -2f);
	public float duration = 0.2f;

	[System.NonSerialized] Vector3 mPos;
	[System.NonSerialized] bool mStarted = false;
	[System.NonSerialized] bool mPressed = false;

	void Init()
	{
		if (mStarted) return;
		mStarted = true;
		if (tweenTarget == null) tweenTarget = transform;
		mPos = tweenTarget.localPosition;
	}

	protected virtual void Start() { Init(); }

	protected virtual void OnDisable()
	{
		if (mStarted && tweenTarget != null) tweenTarget.localPosition = mPos;
	}

	protected virtual void OnPress(bool isPressed)
	{
		mPressed = isPressed;
		if (!enabled) return;
		Init();
		// Position jumps at once; NGUI's UIButtonOffset tweens it over duration with
		// TweenPosition.
		tweenTarget.localPosition = isPressed ? mPos + pressed : mPos;
	}

	protected virtual void OnHover(bool isOver)
	{
		if (!enabled) return;
		Init();
		tweenTarget.localPosition = isOver ? mPos + hover : mPos;
	}

	protected virtual void OnDragOver() { if (mPressed && enabled) { Init(); tweenTarget.localPosition = mPos + hover; } }

	protected virtual void OnDragOut() { if (mPressed && enabled) { Init(); tweenTarget.localPosition = mPos; } }
}
