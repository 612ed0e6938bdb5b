/*
 * Shows or hides a MovieClip by playing its "start" or "end" labelled animation when both labels
 * exist, and otherwise by tweening alpha over fadeTime. The clip starts stopped on "start" while
 * visible reads false.
 */
using UnityEngine;
using pumpkin.display;

/// <summary>
/// Toggle表示用工程
/// </summary>
public class ToggleUIWrap : IMovieClipWrap
{
	//------------------------------------------------------
	// 定義
	//------------------------------------------------------
	private const string IN = "start";
	private const string OUT = "end";

	//------------------------------------------------------
	// 変数
	//------------------------------------------------------
	public MovieClip instance { get; protected set; }
	public float fadeTime { get; set; }

	private bool hasAnimationLabel = false;
	
	private bool _visible = false;

	//------------------------------------------------------
	// プロトタイプ
	//------------------------------------------------------
	public ToggleUIWrap(MovieClip target)
	{
		instance = target;
		instance.gotoAndStop(IN);
		hasAnimationLabel = instance.hasLabel(IN)&&instance.hasLabel(OUT);
		
		fadeTime = 0.1f;
	}

	//------------------------------------------------------
	public bool visible {
		get {
			return _visible;
		}
		set {
			// Setting the current value again does nothing, so a running animation is not
			// restarted.
			if( _visible != value ){
	
				_visible	= value;
				
				if (hasAnimationLabel)
				{
					instance.gotoAndPlay(_visible?IN:OUT);
				}else{
					int alpha	= _visible ? 1 : 0;

					// Cancels any running tween first so that only one fade drives alpha when
					// visibility flips mid-fade.
					instance.removeTweens();
					instance.addTween(
						"alpha", alpha,
						"time", fadeTime,
						"transition", "easeOutCubic"
					);
				}
			}
		}
	}

}
