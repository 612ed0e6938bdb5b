/*
 * In PostHook, sets this object's widget pivot, or does nothing when there is no UIWidget.
 */
using UnityEngine;

public class UIHookWidgetPivot : UIHookUpdatePrefab {
	public UIWidget.Pivot pivot;

	public override void PostHook() {
		var widget = gameObject.GetComponent<UIWidget>();

		if (widget == null) return;

		widget.pivot = pivot;
	}
}
