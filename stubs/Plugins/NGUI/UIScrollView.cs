// Stand-in for the NGUI UI plug-in (UIScrollView): the plug-in can't be had here; moves its content against the panel's clip region (ResetPosition, SetDragAmount, MoveRelative, RestrictWithinBounds), drags from UICamera's current touch, with a plain decaying momentum and the drag callbacks.
using System.Collections.Generic;
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted, Custom }
	public enum DragEffect { None, Momentum, MomentumAndSpring }
	public enum ShowCondition { Always, OnlyIfNeeded, WhenDragging }

	public delegate void OnDragNotification();

	public static BetterList<UIScrollView> list = new BetterList<UIScrollView>();

	public Movement movement = Movement.Horizontal;
	public DragEffect dragEffect = DragEffect.MomentumAndSpring;
	public bool restrictWithinPanel = true;
	public bool disableDragIfFits = false;
	public bool smoothDragStart = true;
	public bool iOSDragEmulation = true;
	public float scrollWheelFactor = 0.25f;
	public float momentumAmount = 35f;
	public UIProgressBar horizontalScrollBar;
	public UIProgressBar verticalScrollBar;
	/// <summary>
	/// showScrollBars is never read in this stub, whereas NGUI fades the scroll bars' alpha by it.
	/// </summary>
	public ShowCondition showScrollBars = ShowCondition.OnlyIfNeeded;
	public Vector2 customMovement = new Vector2(1f, 0f);
	public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;
	public OnDragNotification onDragStarted;
	public OnDragNotification onDragFinished;
	public OnDragNotification onMomentumMove;
	public OnDragNotification onStoppedMoving;

	[System.NonSerialized] public Vector3 currentMomentum = Vector3.zero;

	[System.NonSerialized] protected bool mPressed = false;
	[System.NonSerialized] protected bool mDragStarted = false;
	[System.NonSerialized] protected bool mMoving = false;
	[System.NonSerialized] protected bool mIgnoreCallbacks = false;

	public UIPanel panel { get { return GetComponent<UIPanel>(); } }

	public bool isDragging { get { return mPressed && mDragStarted; } }

	// Bounds of the widgets under the scroll view, in its local space.
	public virtual Bounds bounds { get { return NGUIMath.CalculateRelativeWidgetBounds(transform, transform); } }

	public bool canMoveHorizontally
	{
		get { return movement == Movement.Horizontal || movement == Movement.Unrestricted || (movement == Movement.Custom && customMovement.x != 0f); }
	}

	public bool canMoveVertically
	{
		get { return movement == Movement.Vertical || movement == Movement.Unrestricted || (movement == Movement.Custom && customMovement.y != 0f); }
	}

	public virtual bool shouldMoveHorizontally
	{
		get
		{
			float size = bounds.size.x;
			UIPanel p = panel;
			if (p != null && p.clipping == UIPanel.Clipping.SoftClip) size += p.clipSoftness.x * 2f;
			return p != null && Mathf.RoundToInt(size - p.finalClipRegion.z) > 0;
		}
	}

	public virtual bool shouldMoveVertically
	{
		get
		{
			float size = bounds.size.y;
			UIPanel p = panel;
			if (p != null && p.clipping == UIPanel.Clipping.SoftClip) size += p.clipSoftness.y * 2f;
			return p != null && Mathf.RoundToInt(size - p.finalClipRegion.w) > 0;
		}
	}

	protected virtual bool shouldMove
	{
		get
		{
			if (!disableDragIfFits) return true;
			return (canMoveHorizontally && shouldMoveHorizontally) || (canMoveVertically && shouldMoveVertically);
		}
	}

	protected virtual void OnEnable() { if (!list.Contains(this)) list.Add(this); }

	protected virtual void OnDisable() { list.Remove(this); }

	/// <summary>
	/// Empty in this stub, which keeps no cache because bounds is computed on each read. NGUI marks
	/// its cached bounds for recalculation.
	/// </summary>
	public void InvalidateBounds() { }

	/// <summary>
	/// Empty in this stub, whereas NGUI disables a SpringPanel on the object if one is there.
	/// </summary>
	public void DisableSpring() { }

	// Moves the content so it sits inside the clip region; true if it moved.
	public bool RestrictWithinBounds(bool instant) { return RestrictWithinBounds(instant, true, true); }

	public bool RestrictWithinBounds(bool instant, bool horizontal, bool vertical)
	{
		UIPanel p = panel;
		if (p == null) return false;
		Bounds b = bounds;
		Vector3 constraint = p.CalculateConstrainOffset(b.min, b.max);
		if (!horizontal) constraint.x = 0f;
		if (!vertical) constraint.y = 0f;
		if (constraint.sqrMagnitude > 0.1f)
		{
			if (!canMoveHorizontally) constraint.x = 0f;
			if (!canMoveVertically) constraint.y = 0f;
			if (constraint.sqrMagnitude < 0.1f) return false;
			// The instant argument is ignored, so the content always jumps. NGUI starts a
			// SpringPanel instead when instant is false and dragEffect is MomentumAndSpring.
			MoveRelative(constraint);
			currentMomentum = Vector3.zero;
			return true;
		}
		return false;
	}

	// Scroll position in 0..1 on each axis (0 = left / top edge of the content at the clip edge).
	public virtual void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		UIPanel p = panel;
		if (p == null) return;
		Bounds b = bounds;
		if (b.min.x == b.max.x || b.min.y == b.max.y) return;
		Vector4 clip = p.finalClipRegion;
		float hx = clip.z * 0.5f, hy = clip.w * 0.5f;
		float left = b.min.x + hx, right = b.max.x - hx;
		float bottom = b.min.y + hy, top = b.max.y - hy;
		if (p.clipping == UIPanel.Clipping.SoftClip)
		{
			left -= p.clipSoftness.x;
			right += p.clipSoftness.x;
			bottom -= p.clipSoftness.y;
			top += p.clipSoftness.y;
		}
		float cx = Mathf.Lerp(left, right, x);
		float cy = Mathf.Lerp(top, bottom, y);
		Vector3 relative = Vector3.zero;
		if (canMoveHorizontally) relative.x = clip.x - cx;
		if (canMoveVertically) relative.y = clip.y - cy;
		if (!updateScrollbars) MoveRelative(relative);
		else UpdateScrollbars(false);
	}

	public void ResetPosition()
	{
		Vector2 pv = NGUIMath.GetPivotOffset(contentPivot);
		SetDragAmount(pv.x, 1f - pv.y, false);
		SetDragAmount(pv.x, 1f - pv.y, true);
	}

	public void UpdatePosition() { UpdateScrollbars(true); }

	// Sets the scroll bars' values from where the content is.
	public virtual void UpdateScrollbars(bool recalculateBounds)
	{
		UIPanel p = panel;
		if (p == null || mIgnoreCallbacks) return;
		Bounds b = bounds;
		Vector4 clip = p.finalClipRegion;
		mIgnoreCallbacks = true;
		try
		{
			if (horizontalScrollBar != null && b.size.x > clip.z)
			{
				float span = b.size.x - clip.z;
				float v = ((clip.x - clip.z * 0.5f) - b.min.x) / span;
				horizontalScrollBar.value = Mathf.Clamp01(v);
				UIScrollBar sb = horizontalScrollBar as UIScrollBar;
				if (sb != null) sb.barSize = clip.z / b.size.x;
			}
			if (verticalScrollBar != null && b.size.y > clip.w)
			{
				float span = b.size.y - clip.w;
				float v = (b.max.y - (clip.y + clip.w * 0.5f)) / span;
				verticalScrollBar.value = Mathf.Clamp01(v);
				UIScrollBar sb = verticalScrollBar as UIScrollBar;
				if (sb != null) sb.barSize = clip.w / b.size.y;
			}
		}
		finally
		{
			mIgnoreCallbacks = false;
		}
	}

	// Moves the content by relative (local units) and the clip region the other way, so the view shows other content.
	public virtual void MoveRelative(Vector3 relative)
	{
		Transform t = transform;
		t.localPosition = t.localPosition + relative;
		UIPanel p = panel;
		if (p != null)
		{
			Vector2 co = p.clipOffset;
			co.x -= relative.x;
			co.y -= relative.y;
			p.clipOffset = co;
		}
		UpdateScrollbars(false);
	}

	public void MoveAbsolute(Vector3 absolute)
	{
		Transform t = transform;
		Vector3 a = t.InverseTransformPoint(absolute);
		Vector3 b = t.InverseTransformPoint(Vector3.zero);
		MoveRelative(a - b);
	}

	// Called (by UIDragScrollView) when a touch goes down or up on the content.
	public void Press(bool pressed)
	{
		if (!enabled || !gameObject.activeInHierarchy) return;
		if (pressed)
		{
			if (!shouldMove) return;
			mPressed = true;
			mDragStarted = false;
			currentMomentum = Vector3.zero;
		}
		else if (mPressed)
		{
			mPressed = false;
			if (restrictWithinPanel && dragEffect != DragEffect.None && currentMomentum.sqrMagnitude < 0.0001f)
				RestrictWithinBounds(dragEffect == DragEffect.None, canMoveHorizontally, canMoveVertically);
			if (mDragStarted)
			{
				mDragStarted = false;
				if (onDragFinished != null) onDragFinished();
			}
			if (currentMomentum.sqrMagnitude < 0.0001f || dragEffect == DragEffect.None)
			{
				currentMomentum = Vector3.zero;
				if (restrictWithinPanel) RestrictWithinBounds(true);
				if (onStoppedMoving != null) onStoppedMoving();
			}
			else mMoving = true;
		}
	}

	// Called (by UIDragScrollView) for each drag step of UICamera's current touch.
	public void Drag()
	{
		if (!enabled || !gameObject.activeInHierarchy || !mPressed) return;
		UICamera.MouseOrTouch touch = UICamera.currentTouch;
		if (touch == null) return;
		if (!mDragStarted)
		{
			mDragStarted = true;
			if (onDragStarted != null) onDragStarted();
		}
		// Uses the touch's screen delta scaled by the root, and ignores smoothDragStart and
		// iOSDragEmulation. NGUI projects the touch onto a plane and applies both.
		Vector3 delta = new Vector3(touch.delta.x, touch.delta.y, 0f) * UIRoot.GetPixelSizeAdjustment(gameObject);
		Vector3 offset = Vector3.zero;
		if (movement == Movement.Horizontal) offset.x = delta.x;
		else if (movement == Movement.Vertical) offset.y = delta.y;
		else if (movement == Movement.Unrestricted) offset = delta;
		else offset = new Vector3(delta.x * customMovement.x, delta.y * customMovement.y, 0f);
		if (dragEffect != DragEffect.None) currentMomentum = offset * (momentumAmount * 0.01f);
		MoveRelative(offset);
		if (restrictWithinPanel && dragEffect == DragEffect.None) RestrictWithinBounds(true);
	}

	public void Scroll(float delta)
	{
		if (!enabled || !gameObject.activeInHierarchy || scrollWheelFactor == 0f) return;
		Vector3 offset = Vector3.zero;
		// The wheel moves the content at once here. NGUI adds the delta to a scroll amount that it
		// applies over frames in LateUpdate.
		if (canMoveVertically) offset.y = -delta * scrollWheelFactor * 100f;
		else offset.x = delta * scrollWheelFactor * 100f;
		MoveRelative(offset);
		if (restrictWithinPanel) RestrictWithinBounds(true);
	}

	protected virtual void LateUpdate()
	{
		if (mPressed || !mMoving) return;
		float dt = Time.unscaledDeltaTime;
		MoveRelative(currentMomentum);
		if (onMomentumMove != null) onMomentumMove();
		currentMomentum *= Mathf.Pow(0.1f, dt * 6f);
		if (restrictWithinPanel && RestrictWithinBounds(true)) currentMomentum = Vector3.zero;
		if (currentMomentum.sqrMagnitude < 0.0001f)
		{
			currentMomentum = Vector3.zero;
			mMoving = false;
			if (onStoppedMoving != null) onStoppedMoving();
		}
	}
}
