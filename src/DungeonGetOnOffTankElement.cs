/*
 * A tank slot that shows a tank's photo and status. SetParam stores the record, redraws it, and
 * installs CanSetTarget as the drop check, which reads the no-ride mark that Reflesh sets.
 */
using UnityEngine;

public class DungeonGetOnOffTankElement : MonoBehaviour, IDungeonGetOnOffDragParentElement
{
	public UITexture tankTexture;
	public UISprite dummyIcon;
	public UISprite noRideMark;
	public UISprite wreckMark;
	public UIDragFitParent dragFitParent;

	#region interface  IDungeonGetOnOffDragParentElement
	public UIDragFitParent dragFitParentElement { get { return dragFitParent; } }
	public DungeonGetOnOff.DragFieldType fieldType { get { return DungeonGetOnOff.DragFieldType.Tank; } }
	#endregion

	public NR_parts_user_tank param { get; private set; }

	/// <summary>
	/// パラメータのセット
	/// </summary>
	public void SetParam(NR_parts_user_tank param)
	{
		this.param = param;
		Reflesh();

		dragFitParent.canSetTargetFunc = CanSetTarget;

	}

	/// <summary>
	/// エレメントの更新
	/// </summary>
	public void Reflesh()
	{
		// A null record shows only the no-ride mark, which also makes CanSetTarget refuse drops.
		if (param == null)
		{
			tankTexture.enabled = false;
			dummyIcon.enabled = false;
			noRideMark.enabled = true;
			wreckMark.enabled = false;
		}
		else
		{
			tankTexture.enabled = true;
			TankModelData td = null;
			if( TankAssemblerAPI.TankDatas.tanks.ContainsKey( param.user_tank_id.ToString() ) == true )
				td = TankAssemblerAPI.TankDatas.tanks[param.user_tank_id.ToString()];
			bool isTexture = false;
			if (td != null && td.photo != null)
			{
				tankTexture.mainTexture = td.photo;
				isTexture = true;
			}
			tankTexture.enabled = isTexture;
			dummyIcon.enabled = !isTexture;

			// Only state 1 counts as rideable. Any other state shows both the no-ride and wreck
			// marks, which blocks drops.
			bool isRide = (param.state == 1);

			if (isRide)
			{
				noRideMark.enabled = false;
				wreckMark.enabled = false;
			}
			else
			{
				noRideMark.enabled = true;
				wreckMark.enabled = true;
			}
		}
	}

	private bool CanSetTarget(UIDragFitObject dragObject)
	{
		// The mark's enabled flag is the only input, so the result follows the last Reflesh.
		return !noRideMark.enabled;
	}
}
