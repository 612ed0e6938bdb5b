/*
 * Scales the BoxCollider2D. PreHook lets the widget resize the collider to fit itself. PostHook
 * turns auto-resize off so the widget keeps the scaled size, then multiplies the size by multi.
 */
using UnityEngine;

public class UIHookCollider2DMultiple : UIHookUpdatePrefab {
	public Vector2 multi = Vector2.one;

	public override void PreHook() {
		var widget = gameObject.GetComponent<UIWidget>();
		if (null != widget) {
			widget.autoResizeBoxCollider = true;
			widget.ResizeCollider();
		}
	}

	public override void PostHook() {
		var collider = gameObject.GetComponent<BoxCollider2D>();
		if (null == collider) return;

		var widget = gameObject.GetComponent<UIWidget>();
		if (null != widget) {
			widget.autoResizeBoxCollider = false;
		}

		var size = collider.size;
		// Example: a 200 by 80 collider with multi (1.5, 2) becomes 300 by 160.
		size.x *= multi.x;
		size.y *= multi.y;
		collider.size = size;
	}
}
