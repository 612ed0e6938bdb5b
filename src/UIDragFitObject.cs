/*
 * Makes a widget a draggable item that snaps into UIDragFitParent slots. Enabled items are kept in
 * a static list. On press, every item's collider is turned off and the pressed item's widgets are
 * moved to the top depths. While dragging, parents send notices to OnDragNoticeFromParent, which
 * keeps a queue of slots. On release, the item goes to the front queued slot if both
 * canSetTargetFunc checks allow it, and otherwise to its current parent; then every collider is
 * turned back on.
 */
using System.Collections.Generic;
using UniLinq;
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
[RequireComponent(typeof(UIDragObject))]
public class UIDragFitObject : MonoBehaviour
{
	public UIWidget widget { get; private set; }
	public UIDragObject dragObject { get; private set; }
	private Queue<UIDragFitParent> lastestOnDragOverTargetQueue = new Queue<UIDragFitParent>();

	static List<UIDragFitObject> list = new List<UIDragFitObject>();

	public UIDragFitParent parent
	{
		get { return transform.parent.GetComponent<UIDragFitParent>(); }
	}

	public static UIDragFitParent currentParent;

    public System.Func<UIDragFitParent, bool> canSetTargetFunc { get; set; }
    public System.Action<UIDragFitObject, bool> onPressCallback { get; set; }
    public NGUIEventDelegate callbackNewParent;

    public bool pressed { get; private set; }

	void Awake()
	{
		this.widget = GetComponent<UIWidget>();
		this.dragObject = GetComponent<UIDragObject>();
		this.dragObject.dragEffect = UIDragObject.DragEffect.None;
	}

	void OnEnable()
	{
		list.Add(this);
	}

	void OnDisable()
	{
		list.Remove(this);
	}

	void OnPress(bool pressed)
	{
		if (enabled == false || NGUITools.GetActive(gameObject) == false)
		{
			return;
		}

		if (dragObject.target == null)
		{
			return;
		}

		if (pressed)
		{
			lastestOnDragOverTargetQueue.Clear();
			// With item colliders off, drag-over events hit the parent slots instead of other
			// items.
			list.Do(e => e.collider2D.enabled = false);
			SortedDepth(this);
		}
		else
		{
			if (lastestOnDragOverTargetQueue.Count > 0)
			{
				// The front of the queue is the earliest slot entered that has not yet been
				// matched by a drag-out notice.
				var target = lastestOnDragOverTargetQueue.Dequeue();
				if ((canSetTargetFunc == null || canSetTargetFunc(target))
					&& (target.canSetTargetFunc == null || target.canSetTargetFunc(this)))
				{
					target.SetTarget(this);
				}
				else
				{
					// Sending the item back to its own parent makes it tween back to the slot
					// center.
					parent.SetTarget(this);
				}
			}
			else
			{
				parent.SetTarget(this);
			}

			lastestOnDragOverTargetQueue.Clear();
			list.Do(e => e.collider2D.enabled = true);
		}

		if (onPressCallback != null) onPressCallback(this, pressed);
	}

	/// <summary>
	/// Reassigns the existing depth values without adding new ones. Example: the pressed item has
	/// widgets a=1 and b=2, and another item has c=5. Sorted descending, the depths are [5,2,1].
	/// The pressed widgets in reverse order get the top values, so b=5 and a=2, and c takes the
	/// remaining value, 1.
	/// </summary>
	void SortedDepth(UIDragFitObject forefront)
	{
		var current = forefront.GetComponentsInChildren<UIWidget>();
		var after = list.Where(e => e != forefront).ToArray();
		var sorted = after.SelectMany(e => e.GetComponentsInChildren<UIWidget>()).Concat(current).OrderByDescending(e => e.depth).ToArray();

		var depthList = sorted.Select(e => e.depth).ToArray();
		current.Reverse().Do((e, i) => e.depth = depthList[i]);

		sorted.Except(current)
		.Zip(depthList.Skip(current.Length), (w, d) => new { w, d })
		.Do(e => e.w.depth = e.d);
	}

	public void OnDragNoticeFromParent(UIDragFitParent p)
	{
		// A null notice marks a drag-out and drops the front entry; entering A, then B, then
		// leaving one leaves only B queued.
		if (p == null)
		{
			if (lastestOnDragOverTargetQueue.Count > 0)
			{
				lastestOnDragOverTargetQueue.Dequeue();
			}
		}
		else
		{
			lastestOnDragOverTargetQueue.Enqueue(p);
		}
	}

	public void CallbackFindNewParent(UIDragFitParent p)
	{
		// currentParent holds the new slot only while callbackNewParent runs, so handlers must
		// read it synchronously.
		currentParent = p;
		if (callbackNewParent != null) callbackNewParent.Execute();
		currentParent = null;
	}
}
