/*
 * Turns a MovieClip into a slider whose value 0..1 places a draggable knob and stretches an
 * optional fill bar. The constructor reads the knob and bar at the last frame (full) and at frame
 * 1 (empty). It then picks the axis with the larger knob travel and limits dragging to that span.
 * Drag callbacks write value back, and that repositions the knob and resizes the bar.
 */
using UnityEngine;
using pumpkin.display;

public class SliderUIWrap : IMovieClipWrap
{
	protected DragUIWrap drag;
	protected MovieClip bar;

	public MovieClip instance { get; protected set; }
	protected float minWidth;
	protected float maxWidth;
	protected float minHeight;
	protected float maxHeight;
	protected bool horizontal;


	public SliderUIWrap(MovieClip target)
	{
		this.instance = target;
		this.instance.gotoAndStop(this.instance.totalFrames);

		var end = instance.getChildByPath<MovieClip>("m_bt_scroll");
		bar = instance.getChildByPath<MovieClip>("m_mc_scrollSlider");

		var x1 = end.x;
		var y1 = end.y;

		if(null != bar){
			this.maxWidth = bar.width;
			this.maxHeight = bar.height;
		}
		this.instance.gotoAndStop(1);

		var s1 = x1 - end.x;
		var s2 = y1 - end.y;

		var x2 = end.x;
		var y2 = end.y;

		if(null != bar){
			this.minWidth = bar.width;
			this.minHeight = bar.height;
		}

		// For example, if the knob moves from x 10 to 110 while y stays put, the slider is
		// horizontal with a 100-unit track.
		horizontal = Mathf.Abs(x1-x2) > Mathf.Abs(y1-y2);

		drag = new DragUIWrap();

		drag.Init(end);
		if(horizontal){
			// The track starts at 0, so the knob's position divided by the track length is the
			// value, and value 0 puts the knob at coordinate 0.
			drag.rect = new Rect(0f,0f,x1 - x2,0f);
			drag.SetDragEvent(() => {
				value = drag.instance.x / drag.rect.width;
			});
			drag.SetEndEvent(() => {
				value = drag.instance.x / drag.rect.width;
			});
		}else{
			drag.rect = new Rect(0f,0f,0f,y1 - y2);
			drag.SetDragEvent(() => {
				value = drag.instance.y / drag.rect.height;
			});
			drag.SetEndEvent(() => {
				value = drag.instance.y / drag.rect.height;
			});
		}

		value = 0f;
	}


	private float _value;
	public float value
	{
		get {
			return this._value;
		}
		set {
			this._value = value;

			if(horizontal){
				if(null != bar){
					// With a minimum width of 20, a maximum of 120 and a value of 0.5, the bar
					// becomes 70 wide.
					bar.width = minWidth + (maxWidth - minWidth) * this._value;
				}
				drag.instance.x = drag.rect.width * this._value;
			}else{
				if(null != bar){
					bar.height = minHeight + (maxHeight - minHeight) * this._value;
				}
				drag.instance.y = drag.rect.height * this._value;
			}
		}
	}
}
