/*
 * In PostHook, adds offsetCenter to the panel clip region's x and y and offsetSize to its width
 * and height.
 */
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
[ExecuteInEditMode]
public class UIHookUIPanel : UIHookUpdatePrefab {
	public Vector2 offsetSize;
	public Vector2 offsetCenter;

	public override void PostHook() {
		UIPanel uiPanel = gameObject.GetComponent<UIPanel>();
		uiPanel.baseClipRegion +=
			new Vector4(offsetCenter.x, offsetCenter.y, offsetSize.x, offsetSize.y);
	}
}
