/*
 * Restores in PostHook the world position that PreHook saved.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UIHookDoNotUpdatePositionSignify : UIHookUpdatePrefab {
	private Vector3 temp;
	public override void PreHook() {
    temp = gameObject.transform.position;
	}

	public override void PostHook() {
    gameObject.transform.position = temp;
	}
}
