/*
 * A button that fires its action once when pressed, then repeats it while held: after delaySec it
 * fires every intervalSec until the button is released or the pointer leaves. Click is overridden
 * as empty, so releasing the button does not fire the action again.
 */
using UnityEngine;
using pumpkin.display;
using pumpkin.events;

public class PressLeaveButtonUIWrap : ButtonUIWrap {

	public float delaySec 	{ get; set; }
	public float intervalSec{ get; set; }
	
	private float pressSec = 0;
	
	public void Init( MovieClip target ) {
		Init( target, false );
		delaySec    = 0.4f;
		intervalSec = 0.05f;
	}
	
	protected override void Down(CEvent e) {
		base.Down(e);
		if (action != null) { action(this, e); }
		pressSec = -delaySec;
		instance.addEventListener(CEvent.ENTER_FRAME, EnterFrame);
	}
	protected override void Leave(CEvent e) {
		base.Leave(e);
		instance.removeEventListener(CEvent.ENTER_FRAME, EnterFrame);
	}
	protected override void Up(CEvent e) {
		base.Up(e);
		instance.removeEventListener(CEvent.ENTER_FRAME, EnterFrame);
	}
	
	protected void EnterFrame(CEvent e) {
		// pressSec starts at minus delaySec and gains one target frame's duration per frame. Each
		// time it reaches zero the action fires and intervalSec is subtracted, so an interval
		// shorter than a frame fires several times in one frame.
		while (pressSec >= 0) {
			if (action != null) { action(this, e); }
			pressSec -= intervalSec;
		}
		pressSec += 1f / Application.targetFrameRate;
	}
	
	protected override void Click(CEvent e) {
	}
}
