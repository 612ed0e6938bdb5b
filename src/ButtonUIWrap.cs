/*
 * Drives a SWF MovieClip as a push or radio button by jumping between its off, on, release and
 * disable frame labels from the mouse handlers the base class wires up. Init must run first. It
 * also picks an optional release animation whose last frame sends the clip back to rest. A click
 * is ignored while the tutorial manager holds this button; otherwise it updates the frame and then
 * calls the one stored action.
 */
using pumpkin.swf;
using pumpkin.display;
using pumpkin.events;
using System;
using UnityEngine;
using UniLinq;


//Buttonクラス
public class ButtonUIWrap : ButtonUIWrapBase
{
	protected const string OFF = "off";
	protected const string ON = "on";
	protected const string RELEASE = "release";
	protected const string DISABLE = "disable";
	
	MovieClip releaseMovie = null;
	
	bool m_select;
	public System.Action<ButtonUIWrap,CEvent> action { get; private set; }
	public bool enable
	{
		set
		{
			// This acts only on a change. The getter reads mouseEnabled, so the enable check below
			// already sees the new value. Disabling without a disable label falls back to the off
			// frame tinted gray, and enabling restores the white tint.
			if(instance.mouseEnabled != value) {
				instance.mouseEnabled = value;
				if (enable) {
					instance.gotoAndStop(OFF);
					instance.colorTransform = Color.white;
				} else {
					if (instance.hasLabel(DISABLE)) {
						instance.gotoAndStop(DISABLE);
					} else {
						instance.gotoAndStop(OFF);
						instance.colorTransform = Color.gray;
					}
				}
			}
		}
		get{return instance.mouseEnabled;}
	}
	public bool radio {set;get;}
	public bool select {
		set {
			m_select = value;
			instance.gotoAndStop(m_select? ON:OFF);
		}
		get {return m_select;}
	}
	public void Init(MovieClip target,bool i_radio=false) {
		base.Init(target);
		instance.gotoAndStop(OFF);
		if (instance.hasLabel(RELEASE)) {
			instance.frameScan<MovieClip>(RELEASE,mc=>{
				// The first child clip with more than one frame becomes the release animation, and
				// its last frame calls OnReleaseEnd.
				releaseMovie = mc.getChildren().OfType<MovieClip>().Where(x=>x.totalFrames > 1).FirstOrDefault();
				if (releaseMovie != null) {
					releaseMovie.addFrameScript(releaseMovie.totalFrames,OnReleaseEnd);
				}
			});
		}
		enable = true;
		radio = i_radio;
		m_select = false;
	}
	public void OnClickEvent(System.Action action) {
		OnClickEvent((b,e)=>{action();});
	}
	public void OnClickEvent(System.Action<ButtonUIWrap> action) {
		OnClickEvent((b,e)=>{action(b);});
	}
	public void OnClickEvent(System.Action<ButtonUIWrap,CEvent> action) {
		this.action = action;
	}
	
	#region Event
	protected override void Enter(CEvent e)
	{
		instance.gotoAndStop(ON);
	}
	protected override void Leave(CEvent e)
	{
		// A selected radio button keeps its on frame when the pointer leaves or is released.
		if (!radio || !select) {
			instance.gotoAndStop(OFF);
		}
	}
	protected override void Up(CEvent e)
	{
		if (!radio || !select) {
			instance.gotoAndStop(OFF);
		}
	}
	protected override void Down(CEvent e)
	{
	}
	protected override void Click(CEvent e)
	{
		// チュートリアル中、この SWFボタンが wait になっていたら。。
		if( MLTutorialManager.IsTutorialRunSwfBtn( this ) ){
			// 何もしない。
			return;
		}
		if (radio)
		{
			select = true;
		}
		else if (releaseMovie != null)
		{
			// This shows the release frame and replays the animation from its first frame;
			// OnReleaseEnd later goes to on in the editor and off in a build.
			instance.gotoAndStop (RELEASE);
			releaseMovie.gotoAndPlay (1);
		}
		else
		{
			instance.gotoAndStop (Application.isEditor ? ON : OFF);
		}
		// The tutorial manager is told about the click before the action runs, and only when an
		// action is set.
		if(action != null) {
			MLTutorialManager.ClickBtnSwf( this );
			action(this,e);
		}
	}

	private void OnReleaseEnd(CEvent e)
	{
		instance.gotoAndStop (Application.isEditor ? ON : OFF);
	}
	#endregion
}
