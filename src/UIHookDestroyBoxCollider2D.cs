/*
 * In PostHook, removes this object's BoxCollider2D immediately.
 */
using UnityEngine;

public class UIHookDestroyBoxCollider2D : UIHookUpdatePrefab {
	
  public override void PostHook() {
    DestroyImmediate(gameObject.GetComponent<BoxCollider2D>());
  }
}
