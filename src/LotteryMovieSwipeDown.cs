/*
 * Fires the assigned delegate once per drag, the first time a single drag step has a y delta below
 * -30.
 */
using UnityEngine;

public class LotteryMovieSwipeDown : MonoBehaviour
{
	public NGUIEventDelegate action;

	private bool isDrag;

	private bool isSwipe;

	private void OnDragStart()
	{
		this.isSwipe = false;
		this.isDrag = true;
	}

	private void OnDrag(Vector2 delta)
	{
		// isSwipe latches after the first firing, so later large steps do nothing until
		// OnDragStart resets it.
		if (this.isDrag && !this.isSwipe && delta.y < -30f && this.action != null)
		{
			this.action.Execute();
			this.isSwipe = true;
		}
	}

	private void OnDragOut(GameObject draggedObject)
	{
		this.isDrag = false;
	}
}
