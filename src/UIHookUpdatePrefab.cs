/*
 * Base for the hooks. Subclasses override PreHook to capture state and PostHook to apply it. Both
 * do nothing by default.
 */
using UnityEngine;

[ExecuteInEditMode]
public abstract class UIHookUpdatePrefab : MonoBehaviour {
  public virtual void PreHook() {}
  public virtual void PostHook() {}
}
