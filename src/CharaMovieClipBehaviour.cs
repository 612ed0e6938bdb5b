/*
 * Wraps a required UIMovieClipBehaviour to load a character clip from an asset bundle and then
 * keep it blinking. Awake caches the sibling component, and Load starts the asset bundle load.
 * When loading completes, the callback plays the clip, stores the loaded MovieClip and starts
 * BlinkLoop before it calls the caller's callback. BlinkLoop reschedules itself through a tween,
 * so each blink sets up the next one.
 */
using UnityEngine;
using System.Collections.Generic;
using pumpkin.tweener;
using pumpkin.display;
using UniLinq;

[RequireComponent(typeof(UIMovieClipBehaviour))]
public class CharaMovieClipBehaviour : MonoBehaviour 
{
	public UIMovieClipBehaviour uiMovieClipBehaviour { get; private set; }
	public MovieClip movieClip { get; private set; }
	
	private const float BlinkTimeMin = 2.5f;
	private const float BlinkTimeMax = 5.5f;

	public enum Anim
	{
		Normal = 0,
		BlindEye,
		Blink,
		Blink2,
		Blink3,
	}

	private Anim currentAnimation;
	private static readonly Dictionary<Anim, string> Labels = new Dictionary<Anim, string>
	{
		{ Anim.Normal, "normal"},
		{ Anim.BlindEye, "01"},
		{ Anim.Blink, "02"},
		{ Anim.Blink2, "03"},
		{ Anim.Blink3, "04"},
	};

	public static CharaMovieClipBehaviour Create(GameObject parent)
	{
		var go = UIMovieClipBehaviour.Create(parent);
		return go.gameObject.AddComponent<CharaMovieClipBehaviour>();
	}

	public void Load(string threeDigitNumber, System.Action complete = null)
	{
		// movieClip is set only inside this callback, so BlinkLoop and any reader of movieClip
		// must wait until loading completes.
		var load_complete = new System.Action(() =>
		{
			uiMovieClipBehaviour.Play();
			movieClip = uiMovieClipBehaviour.movieClipBehaviour.movieClip;
			BlinkLoop();
			if(complete != null) complete();
		});
		// The symbol name appends the given digits, e.g. "007" gives "s_mc_char_007".
		uiMovieClipBehaviour.LoadFromAssetBundle("99_resouse", "s_mc_char_" + threeDigitNumber, load_complete);
	}

	void Awake()
	{
		uiMovieClipBehaviour = GetComponent<UIMovieClipBehaviour>();
	}

	void BlinkLoop()
	{
		var movieClip = this.movieClip.getChildByPath<MovieClip>("m_mc_char");
		movieClip.resetPlaying();

		// This is a weighted pool of ten entries: Blink 6, Blink2 3 and Blink3 1, so the random
		// pick favours the plain blink.
		var ratios = new List<Anim>();
		ratios.AddRange(Enumerable.Repeat(Anim.Blink, 6));
		ratios.AddRange(Enumerable.Repeat(Anim.Blink2, 3));
		ratios.AddRange(Enumerable.Repeat(Anim.Blink3, 1));

		movieClip.gotoAndStop(Labels[ratios.RandomElement()]);

		// The tween's completion re-enters BlinkLoop after a random duration between BlinkTimeMin
		// and BlinkTimeMax, which resets the child and picks a new label each time.
		movieClip.addTween("time", Random.Range(BlinkTimeMin, BlinkTimeMax)).OnComplete(BlinkLoop);
	}
}
