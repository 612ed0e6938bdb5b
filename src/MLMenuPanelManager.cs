/*
 * Member order sets the int indexes the menu panels pass to the panel manager.
 */
using UnityEngine;

public class MLMenuPanelManager : ML_PanelManager 
{
	public enum Panel_Kind
	{
		MenuTopUi,
		ProfileUi,
		OptionUi,
		LoginBonusUi,
		SerialCodeUi,
		CreditUi,
		SupportUi,
		DataTakeoverUi,
	}
}
