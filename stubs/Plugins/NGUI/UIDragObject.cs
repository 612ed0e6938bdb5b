// Stand-in for the NGUI UI plug-in (UIDragObject): the plug-in can't be had here; a drag on the object moves the target by the touch delta (scaled by dragMovement), no momentum.
using UnityEngine;

public class UIDragObject : MonoBehaviour
{
	public enum DragEffect { None, Momentum, MomentumAndSpring }

	public Transform target;
	public Vector3 dragMovement = Vector3.one;
	public Vector3 scrollMomentum = Vector3.zero;
	public bool restrictWithinPanel = false;
	public DragEffect dragEffect = DragEffect.MomentumAndSpring;
	public float momentumAmount = 35f;

	[System.NonSerialized] bool mPressed;

	protected virtual void OnPress(bool pressed)
	{
		if (!enabled || !gameObject.activeInHierarchy || target == null) return;
		mPressed = pressed;
		if (!pressed && restrictWithinPanel) RestrictWithinPanel();
	}

	protected virtual void OnDrag(Vector2 delta)
	{
		if (!mPressed || !enabled || !gameObject.activeInHierarchy || target == null) return;
		float adj = UIRoot.GetPixelSizeAdjustment(gameObject);
		Vector3 offset = Vector3.Scale(new Vector3(delta.x, delta.y, 0f) * adj, dragMovement);
		Transform parent = target.parent;
		if (parent != null)
		{
			// the delta is in screen units: turn it into the target parent's local units
			Vector3 ls = parent.lossyScale;
			Vector3 root = target.root.lossyScale;
			if (ls.x != 0f) offset.x *= root.x / ls.x;
			if (ls.y != 0f) offset.y *= root.y / ls.y;
		}
		target.localPosition = target.localPosition + offset;
		if (restrictWithinPanel) RestrictWithinPanel();
	}

	void RestrictWithinPanel()
	{
		UIPanel panel = NGUITools.FindInParents<UIPanel>(target.gameObject);
		if (panel == null) return;
		Bounds b = NGUIMath.CalculateRelativeWidgetBounds(panel.transform, target);
		Vector3 offset = panel.CalculateConstrainOffset(b.min, b.max);
		if (offset.sqrMagnitude > 0f) target.localPosition = target.localPosition + offset;
	}
}
