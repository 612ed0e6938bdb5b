/*
 * Acts as a slot that holds one UIDragFitObject. Drag-over notices reach the item immediately,
 * while drag-out notices are sent as null on the next update. SetTarget runs the replaceable
 * setTarget delegate. The default swaps the dropped item into this slot and moves this slot's
 * current child into the dropped item's old parent. Each move reparents the item, tells it about
 * its new slot, and tweens its localPosition back to zero over duration seconds.
 */
using System;
using UniLinq;
using UnityEngine;


[RequireComponent(typeof(BoxCollider2D))]
public class UIDragFitParent : MonoBehaviour
{
	public static float duration = 0.2f;
	public UIDragFitObject child { get { return transform.GetComponentInChildren<UIDragFitObject>(); } }
	public Func<UIDragFitObject, bool> canSetTargetFunc { get; set; }
	public Action<UIDragFitObject> setTarget { get; set; }

	void Awake()
	{
		this.setTarget = SetTargetDefault;
	}

	public void OnDragOver(GameObject target)
	{
		var entity = target.GetComponent<UIDragFitObject>();
		if (entity != null)
		{
			entity.OnDragNoticeFromParent(this);
		}
	}

	public void OnDragOut(GameObject target)
	{
		var entity = target.GetComponent<UIDragFitObject>();
		// The item is captured now, but the null notice that removes a queued slot is delivered
		// one update later.
		MLDelayFunc.RunNextUpdate(() =>
		{
			if (entity != null)
			{
				entity.OnDragNoticeFromParent(null);
			}
		});
	}

	public void SetTarget(UIDragFitObject target)
	{
		this.setTarget(target);
	}

	void SetTargetDefault(UIDragFitObject target)
	{
		// Both the child and the old parent are read before any reparenting, so the swap uses the
		// state from before the move; an empty slot gives a null c1, and that move is skipped.
		var c1 = this.child;
		var c2 = target;
		var p1 = this;
		var p2 = target.parent;

		SetTargetInternal(c2, p1);
		SetTargetInternal(c1, p2);
	}

	public static void SetTargetInternal(MonoBehaviour child, MonoBehaviour parent)
	{
		var t1 = (child == null) ? null : child.transform;
		var t2 = (parent == null) ? null : parent.transform;

		if (t1 != null && t2 != null)
		{
			t1.parent = t2;
			// The moved child must carry a UIDragFitObject, because its callback is called without
			// a null check.
			t1.GetComponent<UIDragFitObject>().CallbackFindNewParent(t2.GetComponent<UIDragFitParent>());
			SetTween(t1, t1.localPosition, Vector3.zero).PlayForward();
		}
	}

	public static TweenPosition SetTween(Transform child, Vector3 from, Vector3 to)
	{
		var tween = child.gameObject.GetComponent<TweenPosition>();
		if (tween == null) tween = child.gameObject.AddComponent<TweenPosition>();
		
		// Resetting tweenFactor to 0 restarts the tween from the current position, even when the
		// component is reused.
		tween.tweenFactor = 0f;
		tween.from = from;
		tween.to = to;
		tween.duration = duration;
		tween.style = UITweener.Style.Once;

		// The key count is taken once, then index 0 is removed that many times, which empties the
		// curve.
		Enumerable.Range(0, tween.animationCurve.keys.Length).Do(e => tween.animationCurve.RemoveKey(0));

		// An in-tangent and out-tangent of 2 at the start makes the motion begin fast and settle
		// at 1.
		tween.animationCurve.AddKey(new Keyframe(0f, 0f, 2f, 2f));
		tween.animationCurve.AddKey(new Keyframe(1f, 1f));
		
		return tween;
	}
}
