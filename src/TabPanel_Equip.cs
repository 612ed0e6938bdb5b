/*
 * Equipment tab that passes the summary data from InitializeByMetalCharaData on to its icon and
 * name widgets.
 */
using UnityEngine;

public class TabPanel_Equip : UIStatusPanelBase
{
	public class EquipInitData : TabInitDataBase
	{
	}

	public MLUIHumanEquipIcon m_EquipIcons;
	public MLUIHumanEquipName m_EquipNames;

	// Use this for initialization
	void Start ()
	{
	
	}

	/// <summary>
	/// Here EquipInitData is a method type parameter that hides the nested class of the same name.
	/// </summary>
	public override void Initialize<EquipInitData>(EquipInitData i_InitData = null)
	{
	}

	public void InitializeByMetalCharaData(SummaryStatusParam i_CharaData)
	{
		m_EquipIcons.Setting(i_CharaData);
		m_EquipNames.Setting(i_CharaData);
	}
}
