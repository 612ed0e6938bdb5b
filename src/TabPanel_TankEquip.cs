/*
 * Tank equipment tab that keeps the tank summary in m_SummaryStatusParam and re-initializes its
 * equipment list from either entry point.
 */
using UnityEngine;

public class TabPanel_TankEquip : UIStatusPanelBase
{
	public class TankEquipInitData : TabInitDataBase
	{
	}
	public TankEquipListManager m_TankEquipList;
	
	public SummaryStatusParam m_SummaryStatusParam{get;set;}

	// Use this for initialization
	private void Start ()
	{
	
	}

	public override void Initialize<TankEquipInitData>(TankEquipInitData i_InitData = null)
	{
		m_TankEquipList.Initialize();
	}

	public void InitializeByMetalTankData(SummaryStatusParam i_SummaryStatusParam)
	{
		// Assigned first, so the list can read the new summary while it initializes.
		m_SummaryStatusParam = i_SummaryStatusParam;
		m_TankEquipList.Initialize();
	}
}
