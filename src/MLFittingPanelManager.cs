/*
 * Names the fitting panels, cast to int as panel indices.
 */
using UnityEngine;

public class MLFittingPanelManager : ML_PanelManager
{
	public enum Panel_Kind
	{
		TankEquipFittingUi,
		AvatarEquipFittingUi,
		AnimalEquipFittingUi,
		
		ModelView,
	}
}
