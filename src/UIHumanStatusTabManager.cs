/*
 * Character version of the tab manager: each hook gives the parent panel's summary data to the
 * matching status, equipment or skill tab. The parent's m_SummaryStatusParam must be set before
 * the base Initialize runs these hooks.
 */
using UnityEngine;

public class UIHumanStatusTabManager : UIStatusTabManagerBase
{
	public Panel_HumanStatus m_ParentPanel;

	public TabPanel_Status m_TabStatus;
	
	public TabPanel_Equip m_TabEquip;
	
	public TabPanel_Skill m_TabSkill;

	protected override void StatusInitialize()
	{
		m_TabStatus.InitializeByMetalCharaData(m_ParentPanel.m_SummaryStatusParam);
	}
	
	protected override void EquipInitialize()
	{
		m_TabEquip.InitializeByMetalCharaData(m_ParentPanel.m_SummaryStatusParam);
	}
	
	protected override void SkillInitialize()
	{
		m_TabSkill.InitializeByMetalCharaData(m_ParentPanel.m_SummaryStatusParam);
	}
}
