/*
 * While fix is set, each reset or edit forces a one-shot fade from 0 to 1 over
 * UIModalManager.TweenAlphaDuration, which is 0.4 s unless changed.
 */
using UniLinq;
using UnityEngine;

public class UIModalTweenAlpha : TweenAlpha
{
	[SerializeField]
	bool fix = true;

	public void Reset()
	{
		fix = true;
		OnValidate();
	}

	void OnValidate()
	{
		if (fix)
		{
			from        = 0.0f;
			to          = 1.0f;
			// Reads the static value only during reset or edit, so changing it later does not
			// update tweens that were already set up.
			duration    = UIModalManager.TweenAlphaDuration;
			style       = Style.Once;

			Enumerable.Range(0, animationCurve.keys.Length).Do(e => animationCurve.RemoveKey(0));
			animationCurve.AddKey(new Keyframe(0.0f, 0.0f, 2f, 2f));
			animationCurve.AddKey(new Keyframe(1.0f, 1.0f));
		}
	}
}
