/*
 * The mirror of the FW variant: while fix is set, each reset or edit forces a one-shot 0.15 s fade
 * from 1 to 0.
 */
using UniLinq;
using UnityEngine;

public class TweenAlphaForStatusTabRE : TweenAlpha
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
			from        = 1f;
			to          = 0f;
			style       = Style.Once;
			duration        = 0.15f;


			Enumerable.Range(0, animationCurve.keys.Length).Do(e => animationCurve.RemoveKey(0));
			// The start tangent of 2 makes the curve rise steeply at first and then ease into 1.
			animationCurve.AddKey(new Keyframe(0.0f, 0.0f, 2f, 2f));
			animationCurve.AddKey(new Keyframe(1.0f, 1.0f));
		}
	}
}
