/*
 * Keeps a label's text across the hook by saving it in PreHook and restoring it in PostHook.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
public class UIHookDoNotUpdateLabelString : UIHookUpdatePrefab {
	private string temp;
	public override void PreHook() {
		temp = gameObject.GetComponent<UILabel>().text;
	}

	public override void PostHook() {
		gameObject.GetComponent<UILabel>().text = temp;
	}
}
