/*
 * An MLMonoBehaviour subclass whose _Start and _Update overrides are both empty.
 */
using UnityEngine;

public class MLMonoBehaviourSample : MLMonoBehaviour
{
	protected override void _Start()
	{
	}

	protected override void _Update(float i_deltaTime)
	{
	}
}
