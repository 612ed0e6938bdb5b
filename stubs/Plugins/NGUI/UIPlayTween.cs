// Stand-in for the NGUI UI plug-in (UIPlayTween): the plug-in can't be had here; Play starts the tweens of the target (and its children) in the chosen tween group, resetting or enabling them as set; onFinished fires when they are all done.
using System.Collections.Generic;
using AnimationOrTween;
using UnityEngine;

/// <summary>
/// Nothing here calls Play by itself. NGUI's UIPlayTween also has a trigger setting and plays on
/// click, hover, selection or enable as chosen. This stub lacks that.
/// </summary>
public class UIPlayTween : MonoBehaviour
{
	public static UIPlayTween current;

	public GameObject tweenTarget;
	public int tweenGroup = 0;
	public Direction playDirection = Direction.Forward;
	public bool resetOnPlay = false;
	public bool resetIfDisabled = false;
	public EnableCondition ifDisabledOnPlay = EnableCondition.DoNothing;
	public DisableCondition disableWhenFinished = DisableCondition.DoNotDisable;
	public bool includeChildren = false;
	public List<NGUIEventDelegate> onFinished = new List<NGUIEventDelegate>();

	[System.NonSerialized] UITweener[] mTweens;
	[System.NonSerialized] int mActive = 0;

	public void Play(bool forward)
	{
		mActive = 0;
		GameObject go = tweenTarget == null ? gameObject : tweenTarget;

		if (!NGUITools.GetActive(go))
		{
			if (ifDisabledOnPlay != EnableCondition.EnableThenPlay) return;
			NGUITools.SetActive(go, true);
		}

		mTweens = includeChildren ? go.GetComponentsInChildren<UITweener>(true) : go.GetComponents<UITweener>();
		if (mTweens.Length == 0)
		{
			if (disableWhenFinished != DisableCondition.DoNotDisable) NGUITools.SetActive(tweenTarget, false);
			return;
		}

		bool activated = false;
		if (playDirection == Direction.Reverse) forward = !forward;

		for (int i = 0; i < mTweens.Length; ++i)
		{
			UITweener tw = mTweens[i];
			if (tw.tweenGroup != tweenGroup) continue;
			if (!activated && !NGUITools.GetActive(go))
			{
				activated = true;
				NGUITools.SetActive(go, true);
			}
			++mActive;
			if (playDirection == Direction.Toggle)
			{
				NGUIEventDelegate.Add(tw.onFinished, OnFinished, true);
				tw.Toggle();
			}
			else
			{
				if (resetOnPlay || (resetIfDisabled && !tw.enabled))
				{
					tw.Play(forward);
					tw.ResetToBeginning();
				}
				NGUIEventDelegate.Add(tw.onFinished, OnFinished, true);
				tw.Play(forward);
			}
		}
	}

	void OnFinished()
	{
		if (--mActive != 0 || current != null) return;
		current = this;
		try
		{
			NGUIEventDelegate.Execute(onFinished);
		}
		finally
		{
			current = null;
		}
		if (disableWhenFinished != DisableCondition.DoNotDisable && mTweens != null)
		{
			bool forwardDone = mTweens.Length > 0 && mTweens[0].direction == Direction.Forward;
			if ((forwardDone && disableWhenFinished == DisableCondition.DisableAfterForward) ||
				(!forwardDone && disableWhenFinished == DisableCondition.DisableAfterReverse))
				NGUITools.SetActive(tweenTarget != null ? tweenTarget : gameObject, false);
		}
		mTweens = null;
	}
}
