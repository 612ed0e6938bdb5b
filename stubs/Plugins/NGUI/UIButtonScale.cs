// Stand-in for the NGUI UI plug-in (UIButtonScale): the plug-in can't be had here; scales the target for hover/pressed at once (no tween).
using UnityEngine;

public class UIButtonScale : MonoBehaviour
{
	public Transform tweenTarget;
	public Vector3 hover = new Vector3(1.1f, 1.1f, 1.1f);
	public Vector3 pressed = new Vector3(1.05f, 1.05f, 1.05f);
	public float duration = 0.2f;

	[System.NonSerialized] Vector3 mScale;
	[System.NonSerialized] bool mStarted = false;

	void Init()
	{
		if (mStarted) return;
		mStarted = true;
		if (tweenTarget == null) tweenTarget = transform;
		mScale = tweenTarget.localScale;
	}

	protected virtual void Start() { Init(); }

	protected virtual void OnDisable()
	{
		if (mStarted && tweenTarget != null) tweenTarget.localScale = mScale;
	}

	protected virtual void OnPress(bool isPressed)
	{
		if (!enabled) return;
		Init();
		tweenTarget.localScale = isPressed ? Vector3.Scale(mScale, pressed) : mScale;
	}

	protected virtual void OnHover(bool isOver)
	{
		if (!enabled) return;
		Init();
		tweenTarget.localScale = isOver ? Vector3.Scale(mScale, hover) : mScale;
	}
}
