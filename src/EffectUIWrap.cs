/*
 * Plays an effect MovieClip and acts when it reaches its last frame, through a frame script added
 * in the constructor. At that frame it calls frameEndCallback, then either restarts from frame 1
 * when looping, or stops and, if delete is set, runs Delete. With wrap true, the animated clip is
 * the target's first child rather than the target itself. Delete clears every reference, so later
 * end-frame calls return early.
 */
using pumpkin.display;
using pumpkin.events;
using System;
using pumpkin.swf;

public class EffectUIWrap : IMovieClipWrap {

	public MovieClip instance { get; protected set;}
	private MovieClip effect;
	private Action frameEndCallback;
	private Action deleteCallback;
	private bool loop;
	private bool delete;
	
	public EffectUIWrap( MovieClip target, bool loop = false, bool delete = true, bool wrap = true ) {
		instance = target;
		this.loop = loop;
		this.delete = delete;
		effect = wrap ? instance.getChildAt<MovieClip>(0) : instance;
		effect.addFrameScript( effect.totalFrames - 1, EffectEndFrame );
	}

	public void SetCallback( Action frameEnd = null, Action delete = null ) {
		frameEndCallback = frameEnd;
		deleteCallback = delete;
	}
	
	private void EffectEndFrame(CEvent e) {
		if (instance == null) { return; }
		if (frameEndCallback != null) { frameEndCallback(); }
		if (!loop) {
			effect.stop();
			if (delete) { Delete(); }
		} else {
			effect.gotoAndPlay(1);
		}
	}
	
	public void Delete() {
		if (deleteCallback != null) { deleteCallback(); }
		if (instance != null) { instance.parent.removeChild( instance ); }
		instance = null;
		effect = null;
		frameEndCallback = null;
		deleteCallback = null;
	}
}
