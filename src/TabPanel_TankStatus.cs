/*
 * Tank status tab that passes one tank summary to its stat panel, its damage and resist attribute
 * panels, and its tank condition panel.
 */
using UnityEngine;

public class TabPanel_TankStatus : UIStatusPanelBase
{
	public class TankStatusInitData : TabInitDataBase
	{
	}

	public MLUITankStatusParam m_StatusParam;
	
	public MLUIAttributeParam m_DamageAttributeParam;
	
	public MLUIAttributeParam m_ResistAttributeParam;
	
	public MLUITankConditionParam m_ConditionParam;
	
	// Use this for initialization
	private void Start ()
	{
	
	}

	/// <summary>
	/// StatusInitData is only this method's type parameter, limited by the base to TabInitDataBase;
	/// it is not a nested class of this tab.
	/// </summary>
	public override void Initialize<StatusInitData>(StatusInitData i_InitData = null)
	{
	}

	public void InitializeByMetalTankData(SummaryStatusParam i_SummaryStatusParam)
	{
		m_StatusParam.Setting(i_SummaryStatusParam);
		m_DamageAttributeParam.Setting(i_SummaryStatusParam);
		m_ResistAttributeParam.Setting(i_SummaryStatusParam);
		m_ConditionParam.Setting(i_SummaryStatusParam);
	}
}
