/*
 * Splits the tank AI's skill entries across two SkillList columns. Even-indexed skills go to the
 * left column and odd-indexed ones to the right. Each becomes a SkillListData whose name and icon
 * are looked up through the tab's SummaryStatusParam. With no skills, it shows m_TxNoDisp and
 * clears both columns by calling Initialize with no data.
 */
using UnityEngine;
using UniLinq;
using System.Collections.Generic;

public class TankSkillListManager : TwoColumnListManager
{
    public TabPanel_TankSkill m_TabSkill;
    public UILabel m_TxNoDisp;

    /// <summary>
    /// リストの初期化.
    /// </summary>
    public override void Initialize()
    {
        // Both columns are expected to hold SkillList components; as yields null for any other
        // MLUIListTool.
        SkillList schelterSkillList = m_LeftSkillList as SkillList;
        SkillList confederateSkillList = m_RightSkillList as SkillList;

        // リストを分ける.
        List<MLUIListTool.ListDataBase> leftSkillListData = new List<MLUIListTool.ListDataBase>();
        List<MLUIListTool.ListDataBase> rightSkillListData = new List<MLUIListTool.ListDataBase>();
        // Zero skills shows the no-display label and clears both lists; otherwise the label is
        // faded out.
        if (0 >= m_TabSkill.m_SummaryStatusParam.TankAI.skillEntry.Count)
        {
            m_TxNoDisp.alpha = 1f;
            schelterSkillList.Initialize();
            confederateSkillList.Initialize();
        }
        else
        {
            m_TxNoDisp.alpha = 0f;

            m_TabSkill.m_SummaryStatusParam.TankAI.skillEntry.Do
            (
                (skill, index) =>
                {
                    SkillList.SkillListData listData = new SkillList.SkillListData();
                    listData.m_SkillName = m_TabSkill.m_SummaryStatusParam.GetSkillName(skill);
                    listData.m_SkillIconName = m_TabSkill.m_SummaryStatusParam.GetSkillIcon(skill);

                    // Index parity alternates the columns. Five skills at indexes 0 to 4 put 0, 2
                    // and 4 on the left and 1 and 3 on the right.
                    if ((index & 0x1) == 0)
                    {
                        leftSkillListData.Add(listData);
                    }
                    else
                    {
                        rightSkillListData.Add(listData);
                    }
                }
            );

            // リスト初期化.
            schelterSkillList.Initialize(leftSkillListData);
            confederateSkillList.Initialize(rightSkillListData);
        }
    }
}// class TankSkillListManager : TwoColumnListManager
