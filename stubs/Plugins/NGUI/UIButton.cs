// Stand-in for the NGUI UI plug-in (UIButton, with this project's sound setting): the plug-in can't be had here; OnClick runs the onClick delegates with UIButton.current set, unless the tutorial holds the button (MLTutorialManager.IsTutorialRun), reporting the click to it (ClickBtn) first; swaps the state sprites; plays no sound.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : UIButtonColor
{
	// Which button sound the project plays on click; nothing is played here.
	public enum SOUND { DEFAULT, NONE }

	public static UIButton current;

	public bool dragHighlight = false;
	public string hoverSprite;
	public string pressedSprite;
	public string disabledSprite;
	public bool pixelSnap = false;
	public SOUND soundState = SOUND.DEFAULT;
	public List<NGUIEventDelegate> onClick = new List<NGUIEventDelegate>();

	[System.NonSerialized] UISprite mSprite;
	[System.NonSerialized] string mNormalSprite;
	[System.NonSerialized] bool mSpriteInit;
	[System.NonSerialized] bool mEnabledWithoutCollider = true;

	// Enabled when the script is and its collider (if it has one) is on; without a collider the state is kept here.
	public override bool isEnabled
	{
		get
		{
			if (!enabled) return false;
			Collider col = GetComponent<Collider>();
			if (col != null) return col.enabled;
			Collider2D col2d = GetComponent<Collider2D>();
			if (col2d != null) return col2d.enabled;
			return mEnabledWithoutCollider;
		}
		set
		{
			if (isEnabled == value) return;
			Collider col = GetComponent<Collider>();
			Collider2D col2d = GetComponent<Collider2D>();
			if (col != null) col.enabled = value;
			else if (col2d != null) col2d.enabled = value;
			else mEnabledWithoutCollider = value;
			SetState(value ? State.Normal : State.Disabled, false);
		}
	}

	void InitSprite()
	{
		if (mSpriteInit) return;
		mSpriteInit = true;
		GameObject target = tweenTarget != null ? tweenTarget : gameObject;
		mSprite = target.GetComponent<UISprite>();
		if (mSprite != null && mNormalSprite == null) mNormalSprite = mSprite.spriteName;
	}

	public string normalSprite
	{
		get
		{
			InitSprite();
			return mNormalSprite;
		}
		set
		{
			InitSprite();
			mNormalSprite = value;
			if (mSprite != null && mState == State.Normal) mSprite.spriteName = value;
		}
	}

	protected override void OnInit()
	{
		base.OnInit();
		InitSprite();
	}

	protected virtual void OnClick()
	{
		if (current == null && isEnabled)
		{
			// During the tutorial a button it holds does nothing; an allowed one is reported before its handlers run.
			if (MLTutorialManager.IsTutorialRun(this)) return;
			current = this;
			try
			{
				MLTutorialManager.ClickBtn(this);
				NGUIEventDelegate.Execute(onClick);
			}
			finally
			{
				current = null;
			}
		}
	}

	public override void SetState(State state, bool immediate)
	{
		base.SetState(state, immediate);
		InitSprite();
		if (mSprite == null) return;
		string sp = mNormalSprite;
		switch (state)
		{
			case State.Hover: if (!string.IsNullOrEmpty(hoverSprite)) sp = hoverSprite; break;
			case State.Pressed: if (!string.IsNullOrEmpty(pressedSprite)) sp = pressedSprite; break;
			case State.Disabled: if (!string.IsNullOrEmpty(disabledSprite)) sp = disabledSprite; break;
		}
		if (sp != null) mSprite.spriteName = sp;
	}
}
