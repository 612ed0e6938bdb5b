/*
 * Status tab that passes one summary to four widgets: the stat panel, the damage and resist
 * attribute panels, and the condition panel.
 */
using UnityEngine;

public class TabPanel_Status : UIStatusPanelBase
{
	public class StatusInitData : TabInitDataBase
	{
	}

	public MLUICharaStatusParam m_StatusParam;

	public MLUIAttributeParam m_DamageAttributeParam;

	public MLUIAttributeParam m_ResistAttributeParam;

	public MLUIConditionParam m_ConditionParam;

	// Use this for initialization
	void Start ()
	{
	
	}

	/// <summary>
	/// The generic Initialize does nothing here; data arrives only through
	/// InitializeByMetalCharaData.
	/// </summary>
	public override void Initialize<StatusInitData>(StatusInitData i_InitData = null)
	{
	}

	public void InitializeByMetalCharaData(SummaryStatusParam i_CharaData)
	{
		m_StatusParam.Setting(i_CharaData);
		m_DamageAttributeParam.Setting(i_CharaData);
		m_ResistAttributeParam.Setting(i_CharaData);
		m_ConditionParam.Setting(i_CharaData);
	}
}
