/*
 * When target is a direct child, PreHook zeroes this object's local position. PostHook then moves
 * this object to the target's world position and shifts every child back by the target's local
 * position.
 */
using System.Linq;
using UnityEngine;

[ExecuteInEditMode]
public class UIHookPropagationPosition : UIHookUpdatePrefab {
	public Transform target;

	public override void PreHook() {
		if (IsShallowChild()) {
			transform.localPosition = Vector3.zero;
		}
	}
	
	public override void PostHook() {
		if (IsShallowChild()) {
			transform.position = target.position;
			Vector3 corrent = target.localPosition;
			foreach (Transform t in transform) {
				t.position -= corrent;
			}
		}
	}

	private bool IsShallowChild() {
		// True only when target is set and is one of this transform's direct children.
		return target != null && transform.Cast<Transform>().Contains<Transform>(target);
	}
}
