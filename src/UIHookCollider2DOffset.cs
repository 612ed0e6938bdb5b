/*
 * Enlarges and shifts the BoxCollider2D. PreHook makes the widget resize the collider to fit
 * itself. PostHook turns auto-resize off so the widget does not overwrite the result, then adds
 * addSize to the size and offsetCenter to the centre.
 */
using UnityEngine;

public class UIHookCollider2DOffset : UIHookUpdatePrefab {
  public Vector2 addSize = Vector2.zero;
  public Vector2 offsetCenter = Vector2.zero;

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
    var center = collider.center;
    // Example: a 200 by 80 collider with addSize (20, 10) becomes 220 by 90.
    size.x += addSize.x;
    size.y += addSize.y;
    center.x += offsetCenter.x;
    center.y += offsetCenter.y;
    collider.size = size;
    collider.center = center;
  }
}
