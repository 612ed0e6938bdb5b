/*
 * Shows a message panel whose open and close animations are tracked by a small state machine. Show
 * plays the "open" or "close" label and switches to the _play state. Each Update then pins the
 * text's y until the clip stops, after which the state returns to the idle _wait. Update must be
 * called every frame while an animation runs.
 */
using UnityEngine;
using pumpkin.display;
using pumpkin.events;
using pumpkin.swf;
using pumpkin.text;

public class BattleUIMessage
{
	private MovieClip m_target;
	private BitmapTextField m_tf;
	private float m_y;

	private SimpleStateMachine m_sm;

	public void Init(MovieClip target)
	{
		this.m_sm = new SimpleStateMachine();

		this.m_target = target;
		this.m_tf = this.m_target.getChildByPath<BitmapTextField>("m_tx_UnchangeableText");

		// The base y is read on frame 1 and offset by 2, then the clip is parked on its last
		// frame.
		m_target.gotoAndStop(1);
		this.m_y = this.m_tf.y + 2;
		m_target.gotoAndStop(m_target.totalFrames);

		this.m_target.mouseEnabled = false;
		this.m_target.mouseChildrenEnabled = false;

		this.SetText(string.Empty);

		this.m_sm.Goto(this._wait);
	}

	public void Update()
	{
		this.m_sm.Update();
	}

	public void SetText(string text)
	{
		this.m_tf.text = text;
	}

	public void Show(bool f)
	{
		if (f)
		{
			// It opens only from the "close" label, so repeated Show(true) calls don't restart the
			// animation.
			if (this.m_target.currentLabel == "close")
			{
				this.m_target.gotoAndPlay("open");
				this.m_sm.Goto(this._play);
			}
		}
		else
		{
			if (this.m_target.currentLabel != "close")
			{
				this.m_target.gotoAndPlay("close");
				this.m_sm.Goto(this._play);
			}
		}
	}

	private void _wait(bool bFirst)
	{

	}

	private void _play(bool bFirst)
	{
		// The y captured in Init is reapplied every frame while the clip plays.
		this.m_tf.y = this.m_y;
		if (!this.m_target.isPlaying)
		{
			this.m_sm.Goto(this._wait);
		}
	}
}
