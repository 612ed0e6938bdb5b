/*
 * Fills the header of the battle target-selection screen with the thing being used: a tool, a
 * skill or a special shell. Tool and shell setters show the item panel and hide the skill panel,
 * and skill setters do the reverse, so after any setter exactly one panel is visible. Each setter
 * also writes its own prompt into m_tx_msg. Back-button handling runs through the onClickCancel
 * list via ClickCancel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BattlePartsTargetItem : MLMonoBehaviour
{
	[Header("Item")]
	public GameObject m_obj_item;
	public UISprite m_sp_icon;
	public UISprite m_sp_rarity;
	public UILabel m_tx_name;
	public UILabel m_tx_num;

	[Header("Skill")]
	public GameObject m_obj_skill;
	public UISprite m_sp_skill_icon;
	public UILabel m_tx_skill_name;
	public UILabel m_tx_skill_num;
	public UISprite m_sp_skill_max;
	public UILabel m_tx_skill_lv;
	public UITexture m_tex_skill;			// スキルには絵がつく（ラベルはテクスチャにつける）

	// もどるボタン
	[Space(5f)]
	public UIButton m_bt_cancel;
	public UILabel m_tx_msg;

	[HideInInspector]
	public List<NGUIEventDelegate> onClickCancel = new List<NGUIEventDelegate>();
	
	/// <summary>
	/// Rarity 0 or below hides the rarity sprite; a positive value picks its image through
	/// AppUtility.GetRarityImageName.
	/// </summary>
	public void SetTool(NR_parts_user_tool param)
	{
		m_obj_item.SetActive(true);
		m_obj_skill.SetActive(false);
		m_tx_msg.text = "道具を使う対象を選択してください";
		
		m_tx_name.text = param.master_data.GetNameForDisplay();
		m_tx_num.text = param.num.ToString();
		
		m_sp_icon.spriteName = param.master_data.icon;

		Int32 rare = param.master_data.rarity;
		if(rare > 0)
		{
			m_sp_rarity.spriteName = AppUtility.GetRarityImageName(rare);
			m_sp_rarity.enabled = true;
		}
		else
		{
			m_sp_rarity.enabled = false;
		}
	}
	/// <summary>
	/// Same display as the NR_parts_user_tool overload, read from param.master instead of
	/// param.master_data.
	/// </summary>
	public void SetTool(BattleToolParam param)
	{
		m_obj_item.SetActive(true);
		m_obj_skill.SetActive(false);
		m_tx_msg.text = "道具を使う対象を選択してください";

		m_tx_name.text = param.master.GetNameForDisplay();
		m_tx_num.text = param.num.ToString();
		
		m_sp_icon.spriteName = param.master.icon;
		
		Int32 rare = param.master.rarity;
		if(rare > 0)
		{
			m_sp_rarity.spriteName = AppUtility.GetRarityImageName(rare);
			m_sp_rarity.enabled = true;
		}
		else
		{
			m_sp_rarity.enabled = false;
		}
	}
	
	/// <summary>
	/// Cap and level come from param.master; a cap of 3 with use_num 1 shows 1/3. This overload
	/// turns the skill texture on.
	/// </summary>
	public void SetSkill(MetalActiveSkillParam param)
	{
		m_obj_item.SetActive(false);
		m_obj_skill.SetActive(true);
		m_tx_msg.text = "スキルを使う対象を選択してください";

		m_tx_skill_name.text = param.master.name;

		if(param.master.use_max == 0)
		{
			// 使用回数無制限の場合
			m_tx_skill_num.text = "--/--";
		}
		else
		{
			m_tx_skill_num.text = param.use_num + "/" + param.master.use_max.ToString();
		}

		m_sp_skill_icon.spriteName = MLIcon.GetSkillIcon(param.category.category);
		
		AppUtility.SetMaxSkill(m_tx_skill_lv, m_sp_skill_max, param.master.skill_id, param.master.level);

		m_tex_skill.enabled = true;
	}
	/// <summary>
	/// Takes use_max and level from param itself instead of its master record, and hides
	/// m_tex_skill.
	/// </summary>
	public void SetSkill(BattleSkillParam param)
	{
		m_obj_item.SetActive(false);
		m_obj_skill.SetActive(true);
		m_tx_msg.text = "スキルを使う対象を選択してください";
		
		m_tx_skill_name.text = param.master.name;
		
		if(param.use_max == 0)
		{
			// 使用回数無制限の場合
			m_tx_skill_num.text = "--/--";
		}
		else
		{
			m_tx_skill_num.text = param.use_num + "/" + param.use_max.ToString();
		}
		
		m_sp_skill_icon.spriteName = MLIcon.GetSkillIcon(param.category.category);
		AppUtility.SetMaxSkill(m_tx_skill_lv, m_sp_skill_max, param.master.skill_id, param.level);
		
		m_tex_skill.enabled = false;
	}

	/// <summary>
	/// Count comes from bullet_num; the rarity rule matches the tool setters.
	/// </summary>
	public void SetShell(BattleTankShellParam param)
	{
		m_obj_item.SetActive(true);
		m_obj_skill.SetActive(false);
		m_tx_msg.text = "特殊砲弾を使う対象を選択してください";

		m_tx_name.text = param.data.GetNameForDisplay();
		m_tx_num.text = param.bullet_num.ToString();

		m_sp_icon.spriteName = param.data.icon;
		
		Int32 rare = param.data.rarity;
		if(rare > 0)
		{
			m_sp_rarity.spriteName = AppUtility.GetRarityImageName(rare);
			m_sp_rarity.enabled = true;
		}
		else
		{
			m_sp_rarity.enabled = false;
		}
	}
	
	/// <summary>
	/// The delegates run only when NGUIEventDelegate.IsValid accepts the list.
	/// </summary>
	public void ClickCancel()
	{
		if(NGUIEventDelegate.IsValid(onClickCancel))
		{
			NGUIEventDelegate.Execute(onClickCancel);
		}
	}
}
