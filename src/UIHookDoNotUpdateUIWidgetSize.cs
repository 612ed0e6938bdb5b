/*
 * Keeps a widget's width and height across the hook. PreHook must run first, or PostHook writes
 * the default zero sizes.
 */
using UnityEngine;

[RequireComponent(typeof(UIWidget))]
public class UIHookDoNotUpdateUIWidgetSize : UIHookUpdatePrefab {
	private int width, height;

	public override void PreHook() {
		UIWidget widget = gameObject.GetComponent<UIWidget>();
		width = widget.width;
		height = widget.height;
	}

	public override void PostHook() {
		UIWidget widget = gameObject.GetComponent<UIWidget>();
		widget.width = width;
		widget.height = height;
	}
}
