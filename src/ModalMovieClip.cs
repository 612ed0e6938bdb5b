/*
 * A modal clip that slides its title in from the left and its window body in from the right while
 * fading them and the m_mc_black child in, then reverses this on close. The constructor looks up
 * the named children, or makes detached empty placeholders, records their resting x and hooks a
 * one-shot removed-from-stage handler that runs closeCallback. Open and Close both turn off child
 * mouse input for the tween; only Open turns it back on when done.
 */
using System;
using System.Linq;
using pumpkin.display;
using pumpkin.events;
using pumpkin.tweener;
using UnityEngine;

public class ModalMovieClip : MovieClip, WindowObjectContainer.IModalMovieClip {
	public System.Action closeCallback { protected get; set; }
	public MovieClip m_mc_title{ get; private set; }
	public MovieClip m_mc_modal{ get; private set; }
	public MovieClip m_mc_black{
		// The backdrop is found only when child 0 carries the expected name; otherwise the getter
		// returns null. The setter inserts at index 0 so the getter finds it again.
		get{ return getChildAt<MovieClip>(0).name != "m_mc_black" ? null : getChildAt<MovieClip>(0); }
		set{ if(m_mc_black != null){ removeChild(m_mc_black); } addChildAt(value, 0); }
	}
	public const float MODAL_OPEN_TIME	= 0.3f;
	public const float MODAL_OPEN_SCALE	= 1.5f;
	float m_mc_title_default_x = 0;
	float m_mc_modal_default_x = 0;
	
	public ModalMovieClip() : base(){ Constructor(); }
	public ModalMovieClip(string linkage) : base(linkage){ Constructor(); }
	public ModalMovieClip(pumpkin.swf.SwfURI uri) : base(uri){ Constructor(); }
	public ModalMovieClip(pumpkin.swf.ISwfResourceLoader resourceLoader, string linkage) : base(resourceLoader, linkage){ Constructor(); }
	public ModalMovieClip(string swf, string symbolName) : base(swf, symbolName){ Constructor(); }
	
	void Constructor(){
		name			= swfUri.linkage;
		m_mc_title	= getChildByName<MovieClip>("m_mc_title");
		m_mc_modal	= getChildByName<MovieClip>("m_mc_window");
		// Placeholders are never added as children, so tweening them shows nothing but spares null
		// checks.
		if(m_mc_title == null){ m_mc_title = new MovieClip(); }
		if(m_mc_modal == null){ m_mc_modal = new MovieClip(); }
		m_mc_title_default_x = m_mc_title.x;
		m_mc_modal_default_x = m_mc_modal.x;
		
		EventDispatcher.EventCallback removeEvent = null;
		// The handler removes itself, so closeCallback runs on the first removal only.
		removeEvent = delegate(CEvent e) {
			if(closeCallback != null){ closeCallback(); }
			removeEventListener(CEvent.REMOVED_FROM_STAGE, removeEvent);
		};
		addEventListener(CEvent.REMOVED_FROM_STAGE, removeEvent);
	}
	
	void WindowObjectContainer.IModalMovieClip.Open(System.Action update, System.Action complete){
		if(update == null){ update = delegate(){}; }
		if(complete == null){ complete = delegate(){}; }
		mouseChildrenEnabled = false;
		TweenerObj tweenerObj = OpenAnimation();
		tweenerObj.OnComplete(delegate () {
			mouseChildrenEnabled = true;
			complete();
		});
		tweenerObj.OnUpdate (delegate() {
			update();
		});
	}
	
	void WindowObjectContainer.IModalMovieClip.Close(System.Action update, System.Action complete){
		if(update == null){ update = delegate(){}; }
		if(complete == null){ complete = delegate(){}; }
		// Input stays disabled after closing; a later Open turns it back on.
		mouseChildrenEnabled = false;
		TweenerObj tweenerObj = CloseAnimation();
		tweenerObj.OnComplete(delegate () {
			complete();
		});
		tweenerObj.OnUpdate (delegate() {
			update();
		});
	}
	
	TweenerObj OpenAnimation(){
		MovieClip m_mc_black = this.m_mc_black ?? new MovieClip();
		
		m_mc_black.alpha		= 0f;
		m_mc_title.alpha	= 0f;
		m_mc_modal.alpha	= 0f;
		
		m_mc_black.removeTweens();
		m_mc_title.removeTweens();
		m_mc_modal.removeTweens();
		
		m_mc_black.addTween (DefaultModalTween(0.5f));
		// With a rest x of 100 and a screen width of 800, the title starts at -700 and the body at
		// 900, and both tween back to 100.
		m_mc_title.x	= m_mc_title_default_x - Screen.width;
		m_mc_modal.x	= m_mc_modal_default_x + Screen.width;
		TweenerObj tweenerObj = m_mc_title.addTween(DefaultModalTween(1, m_mc_title_default_x));
		// The body's tween is returned, so the caller's callbacks hang on the last tween started;
		// all tweens share MODAL_OPEN_TIME.
		tweenerObj = m_mc_modal.addTween(DefaultModalTween(1, m_mc_modal_default_x));
		return tweenerObj;
	}
	
	TweenerObj CloseAnimation(){
		MovieClip m_mc_black = this.m_mc_black ?? new MovieClip();
		
		m_mc_black.alpha = 0.5f;
		
		m_mc_black.removeTweens();
		m_mc_title.removeTweens();
		m_mc_modal.removeTweens();
		
		m_mc_black.addTween (DefaultModalTween(0));
		TweenerObj tweenerObj = m_mc_title.addTween(DefaultModalTween(0, m_mc_title_default_x - Screen.width));
		tweenerObj = m_mc_modal.addTween (DefaultModalTween(0, m_mc_modal_default_x + Screen.width));
		return tweenerObj;
	}

	/// <summary>
	/// NaN means leave x alone. The result is flat key/value pairs, e.g. alpha, 1, time, 0.3,
	/// transition, easeOutCubic, x, 100.
	/// </summary>
	object[] DefaultModalTween(float alpha, float x = float.NaN){
		object[] args = new object[]{
			"alpha",		alpha,
			"time",			MODAL_OPEN_TIME,
			"transition",	"easeOutCubic"
		};
		
		if(!float.IsNaN(x)){
			args = args.Concat(new object[]{
				"x", x
			}).ToArray();
		}
		return args;
	}
}
