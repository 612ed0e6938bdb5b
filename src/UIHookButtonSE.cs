/*
 * Keeps a UIButton's sound state across the hook: PreHook saves soundState and PostHook writes it
 * back. Without a button, both do nothing.
 */
using UnityEngine;

public class UIHookButtonSE : UIHookUpdatePrefab {
	
	private UIButton.SOUND state;

	public override void PreHook() {
		if (null == gameObject.GetComponent<UIButton>()) return;
		state = gameObject.GetComponent<UIButton>().soundState;
	}

	public override void PostHook() {
		if (null == gameObject.GetComponent<UIButton>()) return;
		gameObject.GetComponent<UIButton>().soundState = state;
	}
}
