/*
 * Skill panel base: each navigation method turns on dummyToggle, and Back returns to
 * myViewData.endViewPanel, handing myViewData to it as m_ExData.
 */
using UnityEngine;

public class SkillUiBase : PartyViewUiBase {
	public PartyPanalViewData myViewData;

	public virtual void Back()
	{
		dummyToggle.value = true;
		ML_UIPanelBase nowPanel = m_PanelManager.PanelChangeByGameObject(myViewData.endViewPanel, false);
		nowPanel.m_ExData = myViewData;
	}
	public virtual void ViewStatus()
	{
		dummyToggle.value = true;
	}
	public virtual void ViewEquip()
	{
		dummyToggle.value = true;
	}
}
