/*
 * In PostHook, adds fixed offsets to the local position and the local scale, each only when its
 * flag is set.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(Transform))]
public class UIHookOffsetTransform : UIHookUpdatePrefab {
	public bool offsetPosition;
	public Vector3 position;

	public bool offsetScale;
	public Vector3 scale;
	
	public override void PostHook() {
		Transform t = gameObject.GetComponent<Transform>();
		if (offsetPosition) {
			t.localPosition += position;
		}
		if (offsetScale) {
			// The scale offset is added, not multiplied. Example: scale 1 plus 0.5 gives 1.5.
			t.localScale += scale;
		}
	}
}
