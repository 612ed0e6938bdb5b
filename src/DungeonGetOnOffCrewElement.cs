/*
 * A crew slot that character icons can occupy. It reports itself as a Crew field and carries the
 * index Args assigns to pair it with a character element.
 */
using UnityEngine;

public class DungeonGetOnOffCrewElement : MonoBehaviour, IDungeonGetOnOffDragParentElement
{
	public int number { get; set; }
	public UIDragFitParent dragFitParent;

	#region interface  IDungeonGetOnOffDragParentElement
	public UIDragFitParent dragFitParentElement { get { return dragFitParent; } }
	public DungeonGetOnOff.DragFieldType fieldType { get { return DungeonGetOnOff.DragFieldType.Crew; } }
	#endregion

	/// <summary>
	/// パラメータのセット
	/// </summary>
	public void SetParam()
	{
	}

	/// <summary>
	/// Puts target in this slot. When target came from a non-tank slot, the previous occupant moves
	/// into the slot target left, which swaps the two.
	/// </summary>
	private void SetTarget(UIDragFitObject target)
	{
		var prevDragObject = dragFitParent.child;
		var currDragObject = target;
		var beforeParent = dragFitParent;
		var currentParentDragger = target.parent;
		var currentParent = currentParentDragger.GetComponentInParent(typeof(IDungeonGetOnOffDragParentElement)) as IDungeonGetOnOffDragParentElement;

		// まずターゲットの対象を新規に
		UIDragFitParent.SetTargetInternal(currDragObject, beforeParent);

		// 次に古い方を補完(発射する側がクルーの場合は入れ替えて、対象の枠を埋める)
		if (currentParent.fieldType != DungeonGetOnOff.DragFieldType.Tank)
			UIDragFitParent.SetTargetInternal(prevDragObject, currentParentDragger);
	}
}
