/*
 * Tank skill tab that keeps the tank summary in m_SummaryStatusParam and re-initializes its
 * two-column skill list from either entry point.
 */
using UnityEngine;

public class TabPanel_TankSkill : UIStatusPanelBase
{
	public class TankSkillInitData : TabInitDataBase
	{
	}
	
	public TwoColumnListManager m_SkillListManager;

	public SummaryStatusParam m_SummaryStatusParam{get;set;}
	
	// Use this for initialization
	private void Start ()
	{
	
	}
	
	public override void Initialize<TankSkillInitData>(TankSkillInitData i_InitData = null)
	{
		m_SkillListManager.Initialize();
	}
	
	public void InitializeByMetalTankData(SummaryStatusParam i_SummaryStatusParam)
	{
		// Assigned first, so the list manager can read the current summary while it initializes.
		m_SummaryStatusParam = i_SummaryStatusParam;
		m_SkillListManager.Initialize();
	}
}
