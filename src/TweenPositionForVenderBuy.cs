/*
 * While fix is set, each reset or edit forces a one-shot 0.8 s slide down from 80 units above the
 * rest position, with a curve that starts steeply and eases out.
 */
using UniLinq;
using UnityEngine;

public class TweenPositionForVenderBuy : TweenPosition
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
			from        = new Vector3(0.0f, 80.0f, 0.0f);
			to          = Vector3.zero;
			duration    = 0.8f;
			style       = Style.Once;

			Enumerable.Range(0, animationCurve.keys.Length).Do(e => animationCurve.RemoveKey(0));
			animationCurve.AddKey(new Keyframe(0.0f, 0.0f, 2f, 2f));
			animationCurve.AddKey(new Keyframe(1.0f, 1.0f));
		}
	}
}
