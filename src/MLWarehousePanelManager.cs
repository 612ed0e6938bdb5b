/*
 * Lists the warehouse panel kinds; kinds after Target = 9 are numbered from 10.
 */
using UnityEngine;
using UnityEngine.UI;

public class MLWarehousePanelManager : ML_PanelManager
{
	public enum Panel_Kind : int
	{
		Top = 0,
		Target = 9,

		AvatarMake,
		AnimalMake,
		OperratorChange01,
		OperratorChange02,
	}
}
