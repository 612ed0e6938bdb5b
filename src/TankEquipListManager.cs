/*
 * Initializes both columns of a tank equipment view from the SummaryStatusParam held by the
 * equipment tab. Each column receives the same parameter through the virtual
 * TankInitilizeForSplitList, so what each column shows depends on which MLUIListTool subclass is
 * assigned to it.
 */
using UnityEngine;

public class TankEquipListManager : TwoColumnListManager
{
    public TabPanel_TankEquip m_TabEquip;

    /// <summary>
    /// リストの初期化.
    /// </summary>
    public override void Initialize()
    {
        // The tab's parameter is read at call time, so it needs to be set before Initialize runs.
        m_LeftSkillList.TankInitilizeForSplitList(m_TabEquip.m_SummaryStatusParam);
        m_RightSkillList.TankInitilizeForSplitList(m_TabEquip.m_SummaryStatusParam);
    }
}
