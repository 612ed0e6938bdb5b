/*
 * Skill tab that keeps the summary data and re-initializes its two-column list from either entry
 * point.
 */
using UnityEngine;

public class TabPanel_Skill : UIStatusPanelBase
{
	public class SkillInitData : TabInitDataBase
	{
	}
	
	public TwoColumnListManager m_SkillListManager;
	
	public SummaryStatusParam m_SummaryStatusParam{get;set;}

	// Use this for initialization
	void Start ()
	{
	
	}

	public override void Initialize<SkillInitData>(SkillInitData i_InitData = null)
	{
		m_SkillListManager.Initialize();
	}

	public void InitializeByMetalCharaData(SummaryStatusParam i_CharaData)
	{
		// The summary is stored before the list initializes, so the list manager can read the new
		// data.
		m_SummaryStatusParam = i_CharaData;
		m_SkillListManager.Initialize();
	}
}
