/*
 * Splits the character's learned skills into an active list for the left column and a passive list
 * for the right, building each entry's name and icon from master data. It also shows or hides the
 * empty labels for each column and the optional overall label.
 */
using System;
using System.Collections.Generic;
using UniLinq;
using UnityEngine;

public class HumanSkillListManager : TwoColumnListManager
{
	public TabPanel_Skill m_TabSkill;
	public UILabel m_TxActiveNoDisp;
	public UILabel m_TxPassiveNoDisp;
	public UILabel m_TxAllNoDisp;

	public override void Initialize()
	{
		SkillList skillList = this.m_LeftSkillList as SkillList;
		SkillList skillList2 = this.m_RightSkillList as SkillList;
		List<MLUIListTool.ListDataBase> list = new List<MLUIListTool.ListDataBase>();
		List<MLUIListTool.ListDataBase> list2 = new List<MLUIListTool.ListDataBase>();
		NR_parts_user_character_skill[] userCaracterSkill = this.m_TabSkill.m_SummaryStatusParam.UserCaracterSkill;
		// With no skills only the overall label is shown, and both columns are given null.
		if (userCaracterSkill.Count<NR_parts_user_character_skill>() <= 0)
		{
			if (null != this.m_TxAllNoDisp)
			{
				this.m_TxAllNoDisp.alpha = 1f;
			}
			this.m_TxActiveNoDisp.alpha = 0f;
			this.m_TxPassiveNoDisp.alpha = 0f;
			skillList.Initialize(null);
			skillList2.Initialize(null);
			return;
		}
		NR_parts_user_character_skill[] array = userCaracterSkill;
		for (int i = 0; i < array.Length; i++)
		{
			NR_parts_user_character_skill nR_parts_user_character_skill = array[i];
			// Null entries and skills at level 0 or below are skipped.
			if (nR_parts_user_character_skill != null && 0 < nR_parts_user_character_skill.skill_level)
			{
				NR_parts_mst_skill mstSkillData = Global.param.master.GetMstSkillData(nR_parts_user_character_skill.skill_id, true);
				if (mstSkillData == null)
				{
					// Missing master or detail data returns at once, so neither column is
					// initialized on that call.
					return;
				}
				SkillList.SkillListData skillListData = new SkillList.SkillListData();
				skillListData.m_SkillName = mstSkillData.name;
				skillListData.m_SkillIconName = MLIcon.GetSkillIcon(mstSkillData.type);
				NR_parts_mst_skill_detail mstSkillDetailDataByIdAndLevel = Global.param.master.GetMstSkillDetailDataByIdAndLevel(nR_parts_user_character_skill.skill_id, nR_parts_user_character_skill.skill_level);
				if (mstSkillDetailDataByIdAndLevel == null)
				{
					return;
				}
				// The detail's timing_1 decides the column; any other timing puts the skill in
				// neither.
				if (mstSkillDetailDataByIdAndLevel.timing_1 == (int)MLConstantEnum.SKILL_CATEGORY_KIND.ACTIVE)
				{
					list.Add(skillListData);
				}
				else if (mstSkillDetailDataByIdAndLevel.timing_1 == (int)MLConstantEnum.SKILL_CATEGORY_KIND.PASSIVE)
				{
					list2.Add(skillListData);
				}
			}
		}
		bool activeDisp = 0 < list.Count;
		bool passiveDisp = 0 < list2.Count;
		// All labels start shown, and each non-empty column hides its own label and the overall
		// one. With 2 active and 0 passive skills, only the passive label stays visible.
		this.m_TxActiveNoDisp.alpha = 1f;
		this.m_TxPassiveNoDisp.alpha = 1f;
		if (null != this.m_TxAllNoDisp)
		{
			this.m_TxAllNoDisp.alpha = 1f;
		}
		if (activeDisp)
		{
			this.m_TxActiveNoDisp.alpha = 0f;
			if (null != this.m_TxAllNoDisp)
			{
				this.m_TxAllNoDisp.alpha = 0f;
			}
		}
		if (passiveDisp)
		{
			this.m_TxPassiveNoDisp.alpha = 0f;
			if (null != this.m_TxAllNoDisp)
			{
				this.m_TxAllNoDisp.alpha = 0f;
			}
		}
		skillList.Initialize(list);
		skillList2.Initialize(list2);
	}
}
