/*
 * Tank version of the tab manager: each hook passes the parent tank panel's summary to the
 * matching tank status, equipment or skill tab, so that summary must be set before the base
 * Initialize runs.
 */
using UnityEngine;

public class UITankStatusTabManager : UIStatusTabManagerBase
{
	public Panel_TankStatus m_ParentPanel;
	
	public TabPanel_TankStatus m_TabStatus;
	
	public TabPanel_TankEquip m_TabEquip;
	
	public TabPanel_TankSkill m_TabSkill;
	
	protected override void StatusInitialize()
	{
		m_TabStatus.InitializeByMetalTankData(m_ParentPanel.m_SummaryStatusParam);
	}
	
	protected override void EquipInitialize()
	{
		m_TabEquip.InitializeByMetalTankData(m_ParentPanel.m_SummaryStatusParam);
	}
	
	protected override void SkillInitialize()
	{
		m_TabSkill.InitializeByMetalTankData(m_ParentPanel.m_SummaryStatusParam);
	}
}
