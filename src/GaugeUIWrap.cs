/*
 * Drives a gauge by tweening its bar's horizontal scale, over 0.4 seconds with easeOutCubic, to
 * value divided by maxValue, clamped to the range 0 to 1 and multiplied by the bar's original
 * scaleX. For example, value 30 with maxValue 120 tweens to 0.25 of the original scale. Init finds
 * the bar by comparing each child's scaleX on the last frame with the same child's scaleX on frame
 * 2.
 */
using UnityEngine;
using pumpkin.display;

public class GaugeUIWrap : IMovieClipWrap {

	public const string SUFFIX = "_wrap";

	public string name 				{ get; set; }
	public MovieClip instance 		{ get; protected set; }
	public DisplayObject bar 		{ get; protected set; }
	
	private float _defaultScaleX;
	
	public float value {
		get { return _value; }
		set {
			_value = value;
			float v = _value / _maxValue;
			if (v < 0f) { v = 0f; }
			if (v > 1f) { v = 1f; }
			bar.addTween( "transition", "easeOutCubic", "time", 0.4f, "scaleX", v * _defaultScaleX );
		}
	} private float _value;
	
	public float maxValue {
		get { return _maxValue; }
		// A maximum of zero is replaced with float.Epsilon so that the division in the value
		// setter stays finite; assigning value to itself re-runs the tween with the new ratio.
		set { _maxValue = value; if (_maxValue == 0f) { _maxValue = float.Epsilon; } this.value = this.value; }
	} private float _maxValue;
	
	public void Init( MovieClip target, float maxValue ) {
		instance = target;
		instance.stop();
		name = instance.name + SUFFIX;
		this.maxValue = maxValue;
		
		instance.gotoAndStop( instance.totalFrames );
		
		for (int i = 0; i < instance.numChildren; i++) {
			DisplayObject child01 = null;
			DisplayObject child = instance.getChildAt( i );
			
			float scale01 = 0;
			float scale = child.scaleX;
			instance.frameScan<MovieClip>( 2, ( scanInstance ) => {
				child01 = scanInstance.getChildAt( i );
				scale01 = child01.scaleX;
			} );
			// If more than one child's scale differs, the last one found becomes the bar; if none
			// differs, an empty DisplayObject stands in for it.
			if (scale01 != scale) { this.bar = child01; }
		}
		
		if (bar == null) { this.bar = new DisplayObject(); }
		_defaultScaleX = bar.scaleX;
		bar.scaleX = 0;
	}
}
