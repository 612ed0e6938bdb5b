/*
 * Runs one delegate when a drag starts on this object and another when the drag leaves it; either
 * may be unassigned.
 */
using UnityEngine;

public class LotteryMovieDrag : MonoBehaviour
{
	public NGUIEventDelegate action_start;

	public NGUIEventDelegate action_end;

	private bool isDrag;

	private void OnDragStart()
	{
		if (this.action_start != null)
		{
			this.action_start.Execute();
		}
		this.isDrag = true;
	}

	private void OnDragOut(GameObject draggedObject)
	{
		if (this.action_end != null)
		{
			this.action_end.Execute();
		}
		this.isDrag = false;
	}
}
