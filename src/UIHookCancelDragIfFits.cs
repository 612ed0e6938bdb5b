/*
 * In PostHook, sets the scroll view's disableDragIfFits to this hook's flag.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(UIScrollView))]
public class UIHookCancelDragIfFits : UIHookUpdatePrefab {
	public bool flag;

  public override void PostHook() {
    UIScrollView sv = gameObject.GetComponent<UIScrollView>();
    if (sv != null) {
      sv.disableDragIfFits = flag;
    }
  }
}
