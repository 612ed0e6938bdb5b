/*
 * While fix is set, each reset or edit forces a one-shot 0.8 s slide from 200 units right of the
 * rest position back to it.
 */
using UniLinq;
using UnityEngine;

public class TweenPositionForStatusTabFW : TweenPosition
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
			from        = new Vector3(200.0f, 0.0f, 0.0f);
			to          = Vector3.zero;
			duration    = 0.8f;
			style       = Style.Once;

			Enumerable.Range(0, animationCurve.keys.Length).Do(e => animationCurve.RemoveKey(0));
			animationCurve.AddKey(new Keyframe(0.0f, 0.0f, 2f, 2f));
			// The curve passes 1 at 0.2 and dips below it at 0.3, so the slide overshoots the rest
			// point, swings back, and settles by 0.4.
			animationCurve.AddKey(new Keyframe(0.2f,1.08f));
			animationCurve.AddKey(new Keyframe(0.3f,0.93f));
			animationCurve.AddKey(new Keyframe(0.4f,1f));
			animationCurve.AddKey(new Keyframe(1.0f, 1.0f));

		}
	}
}
