// Stand-in for the NGUI UI plug-in (UIToggle): the plug-in can't be had here; on/off state with groups (turning one on turns the others off), onChange with UIToggle.current set; shows the active sprite by its alpha.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : UIWidgetContainer
{
	public static BetterList<UIToggle> list = new BetterList<UIToggle>();
	public static UIToggle current;

	public int group = 0;
	public UIWidget activeSprite;
	public bool startsActive = false;
	public bool instantTween = false;
	public bool optionCanBeNone = false;
	public List<NGUIEventDelegate> onChange = new List<NGUIEventDelegate>();

	[System.NonSerialized] bool mIsActive = true;
	[System.NonSerialized] bool mStarted = false;

	public bool value
	{
		get { return mStarted ? mIsActive : startsActive; }
		set
		{
			if (!mStarted) startsActive = value;
			else if (group == 0 || value || optionCanBeNone) Set(value);
		}
	}

	public bool isColliderEnabled
	{
		get
		{
			Collider c = GetComponent<Collider>();
			if (c != null) return c.enabled;
			Collider2D b = GetComponent<Collider2D>();
			return b == null || b.enabled;
		}
	}

	public static UIToggle GetActiveToggle(int group)
	{
		for (int i = 0; i < list.size; ++i)
		{
			UIToggle toggle = list[i];
			if (toggle != null && toggle.group == group && toggle.mIsActive) return toggle;
		}
		return null;
	}

	protected virtual void OnEnable() { if (!list.Contains(this)) list.Add(this); }

	protected virtual void OnDisable() { list.Remove(this); }

	protected virtual void Start()
	{
		if (mStarted) return;
		mIsActive = !startsActive;
		mStarted = true;
		bool instant = instantTween;
		instantTween = true;
		Set(startsActive);
		instantTween = instant;
	}

	protected virtual void OnClick()
	{
		if (enabled && isColliderEnabled && UICamera.currentTouchID != -2) value = !value;
	}

	public void Set(bool state)
	{
		if (!mStarted)
		{
			mIsActive = state;
			startsActive = state;
			if (activeSprite != null) activeSprite.alpha = state ? 1f : 0f;
			return;
		}
		if (mIsActive == state) return;

		// in a group, turning this one on turns the others off
		if (group != 0 && state)
		{
			for (int i = 0; i < list.size; )
			{
				UIToggle cb = list[i];
				if (cb != this && cb != null && cb.group == group) cb.Set(false);
				if (list.size > 0 && i < list.size && list[i] != cb) continue;
				++i;
			}
		}

		mIsActive = state;
		// The alpha is set at once whatever instantTween says. NGUI tweens it over time unless
		// instantTween is set.
		if (activeSprite != null) activeSprite.alpha = state ? 1f : 0f;

		if (current == null)
		{
			UIToggle tog = current;
			current = this;
			try
			{
				NGUIEventDelegate.Execute(onChange);
			}
			finally
			{
				current = tog;
			}
		}
	}
}
