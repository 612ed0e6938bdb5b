/*
 * Shows a clamped non-negative integer across a row of digit MovieClips, one clip per digit, with
 * the last clip as the ones place; a clip shows digit d on frame d+1.
 */
using UnityEngine;
using System.Collections.Generic;
using UniLinq;
using pumpkin.display;

/// <summary>
/// Number UIのすべての桁を含むMovieClipを渡して使う。
/// </summary>
public class NumberUIWrap
{
	public const string SUFFIX = "_wrap";

	public string name { get; set; }
	private bool zeroPadding;
	private int maxRange;
	public List<MovieClip> targets { get; protected set; }


	public NumberUIWrap(List<MovieClip> targets, bool zeroPadding = false)
	{
		if(targets.Count <= 0){
			throw new System.ArgumentException();
		}

		this.targets = targets;
		var first = this.targets[0];
		name = first.name + SUFFIX;

		targets.Do((e) => {
			e.stop();
		});

		// With three clips this gives 10^3 - 1 = 999.
		maxRange = (int)(Mathf.Pow(10,targets.Count) - 1);

		this.zeroPadding = zeroPadding;
		value = 0;
	}


	private int _value;
	public int value
	{
		get {
			return this._value;
		}
		set {
			// The getter returns the raw stored value; only the display is clamped to 0..maxRange.
			this._value = value;
			var v = this._value;
			if(v < 0){
				v = 0;
			}
			if(v > maxRange){
				v = maxRange;
			}

			foreach(var t in Enumerable.Reverse(targets)){
				// Once the higher digits run out, the remaining clips are hidden or show zero, but
				// the ones clip is always drawn. For example, 42 on three clips gives frames 3 and
				// 5 with the hundreds clip hidden.
				if(v <= 0 && t != targets.LastOrDefault()){
					t.visible = zeroPadding;
					if(zeroPadding){
						t.gotoAndStop(1);
					}
				}else{
					var n = v % 10 + 1;
					v /= 10;
					t.visible = true;
					t.gotoAndStop(n);
				}
			}
		}
	}
}
