/*
 * While fix is set, each reset or edit forces a one-shot slide from 640 units right to the rest
 * position, lasting UIModalManager.TweenAlphaDuration.
 */
using UniLinq;
using UnityEngine;

public class UIModalTweenPositionFromRight : TweenPosition
{
	[SerializeField]
	bool fix = true;

	void Reset()
	{
		fix = true;
		OnValidate();
	}

	void OnValidate()
	{
		if (fix)
		{
			from        = new Vector3(640, 0.0f, 0.0f);
			to          = Vector3.zero;
			duration    = UIModalManager.TweenAlphaDuration;
			style       = Style.Once;

			// Empties the curve before the two fixed keys are added, so repeated edits never stack
			// keys.
			Enumerable.Range(0, animationCurve.keys.Length).Do(e => animationCurve.RemoveKey(0));
			animationCurve.AddKey(new Keyframe(0.0f, 0.0f, 2f, 2f));
			animationCurve.AddKey(new Keyframe(1.0f, 1.0f));
		}
	}
}
