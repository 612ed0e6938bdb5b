/*
 * A button that flips toggle on each click and shows the state by sending its child clip
 * "m_bt_button" to the ON or OFF frame. In radio mode a click also sets select; otherwise the
 * wrapper clip itself goes to ON in the editor and to OFF elsewhere. Init sets toggle to false,
 * which already needs that child to exist.
 */
using UnityEngine;
using pumpkin.events;
using pumpkin.display;

public class ToggleButtonUIWrap : ButtonUIWrap {

	public bool toggle {
		get { return _toggle; }
		set { _toggle = value; instance.getChildByName<MovieClip>("m_bt_button").gotoAndStop( toggle ? ON : OFF ); }
	}
	private bool _toggle;
	
	public void Init( MovieClip target, bool radio = false ) {
		base.Init( target, radio );
		toggle = false;
	}
	
	protected override void Click(CEvent e) {
		if (radio) { select = true; } else { instance.gotoAndStop( Application.isEditor ? ON : OFF ); } toggle = !toggle;
		if (action != null) { action(this, e); }
	}
}
