/*
 * Fills the item or skill picker modal used in the field and in battle. Each Args overload filters
 * its input and works out for every entry whether it may be chosen. It appends each entry to the
 * base m_data list with AddItem, then calls reloadList, which resets to page 0 and draws at most
 * PAGE_ITEM_MAX entries per page into m_item_list. Setting kind shows the matching title sprite.
 * onChangePage redraws whichever page m_page now points at from the same m_data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BattleModalItem : BattleModalItemBase
{
	/// <summary>target_2 of a tool master; 3 is every member of the party.</summary>
	enum TARGET_2
	{
		ONLY_PARTY = 3,
	}


	public UISprite m_sp_title_tool;
	public UISprite m_sp_title_skill;
	KIND m_kind;

	/// <summary>
	/// Write-only. Setting it shows exactly one of the two title sprites: TOOL enables
	/// m_sp_title_tool, and SKILL enables m_sp_title_skill.
	/// </summary>
	KIND kind
	{
		set
		{
			m_kind = value;
			bool f = m_kind==KIND.TOOL;
			m_sp_title_tool.enabled = f;
			m_sp_title_skill.enabled = !f;
		}
	}

	public enum KIND
	{
		TOOL,
		SKILL
	}

	// スキル
	public BattleModalItem Args(List<MetalActiveSkillParam> param)
	{
		// Field-skill overload. Entries with skill level 0 or a non-active category are dropped
		// entirely. The rest are listed, but disabled when timing_2 is not MAP_DUNGEON or when a
		// limited skill (use_max > 0) has use_num 0. It returns this so the call can be chained.
		kind = KIND.SKILL;

		foreach(MetalActiveSkillParam e in param)
		{
			// 所持スキルでなければ対象外
			if(e.user_data.skill_level==0) continue;
			// 使用タイプがフィールドでなければ対象外
			if(e.category.kind!=(int)MLConstantEnum.SKILL_CATEGORY_KIND.ACTIVE) continue;
			
			// f starts true and each failed check only clears it, so an entry is enabled only when
			// every check passes.
			bool f = true;
			// 使用タイミングが戦闘中にのみ使用できないならば対象外
			if(e.master.timing_2!=(int)MLConstantEnum.SKILL_TIMING2.MAP_DUNGEON) f = false;
			// 使用回数の制限があり使用回数が０回ならば対象外.
			if(e.master.use_max>0 && e.use_num==0) f = false;

			AddItem(e, f);
		}
		
		// Must follow all AddItem calls, because the page count is taken from m_data.Count at this
		// point.
		reloadList();
		
		m_item_list.SetNoneMsg("使用できるスキルがありません。");
		return this;
	}

	/// <summary>
	/// Battle-skill overload. It drops unowned skills (level 0) and skills whose use_condition
	/// forbids the current riding state: NORIDE while riding, RIDE while not. It also drops
	/// non-active categories and skills whose timing_2 is not BATTLE. Survivors are listed, but
	/// disabled when a limited skill has no uses left or when its effect needs a weapon that
	/// haveWeapon cannot find in weapon_list.
	/// </summary>
	public BattleModalItem Args(List<BattleSkillParam> param, bool is_ride, List<UIBattleWeaponParam> weapon_list)
	{
		kind = KIND.SKILL;
		
		foreach(BattleSkillParam e in param)
		{
			// 所持スキルでなければ対象外
			if(e.level==0) continue;
			// 騎乗中か否かで使用可能か否か
			if(is_ride)
			{
				// 車外専用スキルは対象外
				if(e.master.use_condition==(int)MLConstantEnum.SKILL_USE_CONDITION.NORIDE) continue;
			}
			else
			{
				// 車内専用スキルは対象外
				if(e.master.use_condition==(int)MLConstantEnum.SKILL_USE_CONDITION.RIDE) continue;
			}
			// 使用タイプがフィールドでなければ対象外
			if(e.category.kind!=(int)MLConstantEnum.SKILL_CATEGORY_KIND.ACTIVE) continue;
			// 使用タイミングの戦闘中にのみ使用できるならば対象にする.
			if(e.master.timing_2!=(int)MLConstantEnum.SKILL_TIMING2.BATTLE) continue;
			
			bool f = true;
			// 使用回数の制限があり使用回数が０回ならば対象外.
			if(e.master.use_max>0 && e.use_num==0) f = false;

			// スキルのエフェクトから使用できるか否かを決める
			string effect_id = e.skill_effect_id;
			// Each listed effect id maps to a weapon requirement, and every check passes
			// BULLET_CHECK.NEED, so a matching weapon whose m_bullet_num is 0 does not count. Ids
			// not named in the switch leave f unchanged.
			if (effect_id != null) {
					switch(effect_id) {
					case "atk_equip_weapon_sub_select_up_damage":
					case "atk_equip_weapon_sub_all":
							if (!haveWeapon (weapon_list, MLConstantEnum.TABLE_TYPE.TANK_PARTS, (int)MLConstantEnum.TANK_WEAPON_KIND.SUB, BULLET_CHECK.NEED)) {
									f = false;
							}
							break;
					case "atk_equip_weapon_main_select_up_damage":
					case "atk_equip_weapon_main_all":
							if (!haveWeapon (weapon_list, MLConstantEnum.TABLE_TYPE.TANK_PARTS, (int)MLConstantEnum.TANK_WEAPON_KIND.MAIN, BULLET_CHECK.NEED)) {
									f = false;
							}
							break;
					case "atk_equip_weapon_se_select_up_damage":
					case "atk_equip_weapon_se_all":
							if (!haveWeapon (weapon_list, MLConstantEnum.TABLE_TYPE.TANK_PARTS, (int)MLConstantEnum.TANK_WEAPON_KIND.SE, BULLET_CHECK.NEED)) {
									f = false;
							}
							break;
					case "atk_weapon_combat":
							if (!haveWeapon (weapon_list, MLConstantEnum.TABLE_TYPE.CHARACTER_WEAPON, (int)MLConstantEnum.CHARACTER_WEAPON_KIND.COMBAT, BULLET_CHECK.NEED)) {
									f = false;
							}
							break;
					case "atk_weapon_shoot":
							if (!haveWeapon (weapon_list, MLConstantEnum.TABLE_TYPE.CHARACTER_WEAPON, (int)MLConstantEnum.CHARACTER_WEAPON_KIND.SHOOT, BULLET_CHECK.NEED)) {
									f = false;
							}
							break;
					case "atk_equip_weapon_tank_all":
							// A kind of 0 makes haveWeapon accept any tank-part weapon. For
							// example, a tank whose only weapon is a SUB weapon holding 3 bullets
							// still enables this skill.
							if (!haveWeapon (weapon_list, MLConstantEnum.TABLE_TYPE.TANK_PARTS, 0, BULLET_CHECK.NEED)) {
									f = false;
							}
							break;
					case "atk_equip_weapon_all":
					case "atk_adddmg_diffhp":
					case "multiple_attack":
							// Same rule with any character weapon, whatever its kind, as long as
							// it has bullets.
							if (!haveWeapon (weapon_list, MLConstantEnum.TABLE_TYPE.CHARACTER_WEAPON, 0, BULLET_CHECK.NEED)) {
									f = false;
							}
							break;
					}
			}

			AddItem(e, f);
		}
		
		reloadList();
		
		m_item_list.SetNoneMsg("使用できるスキルがありません。");

		// While this tutorial room flag is set, the back button is handed to the tutorial manager
		// with BtnClick.Once.
		if(TQ_MainControl.Dungeon_RoomSet_TQ3)
		{
			MLTutorialManager.SetActiveBtn(m_bt_back, null, BtnClick.Once);
		}
		
		return this;
	}
	
	// 道具の複数形
	public BattleModalItem Args(List<NR_parts_user_tool> param, MLLocalCharaData.CHARADATA[] chara_list)
	{
		// Field-tool overload. Tools with num 0, or whose master has map_use_flag 0, are dropped.
		// Whole-party tools are then enabled only if some party member would be affected.
		kind = KIND.TOOL;

		// Sorts by price, then type, kind, name and finally tool_id, so tools that tie on
		// everything else still come out in a fixed order.
		IEnumerable<NR_parts_user_tool> enumerable =
		param
			.OrderBy(e=>e.mt_price)
			.ThenBy(e=>e.type)
			.ThenBy(e=>e.kind)
			.ThenBy(e=>e.name)
			.ThenBy(e=>e.tool_id)
			;

		foreach(NR_parts_user_tool e in enumerable)
		{
			// 所持数０ならば対象外
			if(e.num==0) continue;

			// The master record is fetched per tool; its map_use_flag and target_2 decide whether
			// and how the tool is listed.
			NR_parts_mst_tool mst = Global.param.master.GetMstToolData(e.tool_id, true);
			// マップで使用できなければ対象外
			if(mst.map_use_flag==0) continue;

			bool f = true;
			// 全回復は効果するキャラがいなけばれば使用不可
			if(mst.target_2 == (int)TARGET_2.ONLY_PARTY)
			{
				string effect_id = mst.tool_effect_id;
				if(effect_id!=null)
				{
					switch(effect_id)
					{
					// Enabled if some member with hp > 0 has hp below hp_max_cur. For example, hp
					// 40 of 50 enables the tool, but hp 0 of 50 does not, so a downed member never
					// counts.
					case "recover_hp":
					case "recover_hp_max":
						// キャラのＨＰがＨＰ最大値と異なるならば使用可
						f = false;
						foreach(MLLocalCharaData.CHARADATA chara in chara_list)
						{
							if(chara.hp>0 && chara.hp_max_cur-chara.hp>0)
							{
								f = true;
								break;
							}
						}
						break;
				
					// Same test on sp against sp_msx_cur, again ignoring members whose sp is 0.
					case "recover_sp":
					case "recover_sp_per":
					case "recover_sp_max":
					case "recover_sp_base_repair":
						// キャラのＳＰがＳＰ最大値と異なるならば使用可
						f = false;
						foreach(MLLocalCharaData.CHARADATA chara in chara_list)
						{
							if(chara.sp>0 && chara.sp_msx_cur-chara.sp>0)
							{
								f = true;
								break;
							}
						}
						break;
		
					// A living, damaged member enables the tool at once. Otherwise each
					// skillrest_list key is passed to Init and its value becomes use_num; level-0
					// skills are skipped, and any limited skill that is not at full count enables
					// the tool. The inner break only leaves the inner loop, but f stays true from
					// then on.
					case "full_hp_skill_count_max":
						// HPもしくはスキル回数が最大でないキャラがいればば使用可
						f = false;
						foreach(MLLocalCharaData.CHARADATA chara in chara_list)
						{
							if(chara.hp>0 && chara.hp_max_cur-chara.hp>0)
							{
								f = true;
								break;
							}
							foreach(KeyValuePair<long, int> e2 in chara.skillrest_list)
							{
								MetalActiveSkillParam metal = new MetalActiveSkillParam();
								metal.Init(e2.Key);
								metal.use_num = e2.Value;
								// スキルレベル０はスキップ
								if(metal.user_data.skill_level==0) continue;
								// 使用回数０はスキップ
								if(metal.master.use_max>0 && !metal.IsFullSkillNum())
								{
									f = true;
									break;
								}
							}
						}
						break;

					// The skill-count half of the previous case alone; HP is not looked at.
					case "regain_skill_count_max":
						// スキル回数が最大でないキャラがいればば使用可
						f = false;
						foreach(MLLocalCharaData.CHARADATA chara in chara_list)
						{
							foreach(KeyValuePair<long, int> e2 in chara.skillrest_list)
							{
								MetalActiveSkillParam metal = new MetalActiveSkillParam();
								metal.Init(e2.Key);
								metal.use_num = e2.Value;
								// スキルレベル０はスキップ
								if(metal.user_data.skill_level==0) continue;
								// 使用回数０はスキップ
								if(metal.master.use_max>0 && !metal.IsFullSkillNum())
								{
									f = true;
									break;
								}
							}
						}
						break;
					}
				}
			}
			
			AddItem(e, f);
		}
		
		reloadList();
		
		m_item_list.SetNoneMsg("使用できる道具を所持していません。");
		return this;
	}
	
	// 道具の複数形
	public BattleModalItem Args(List<BattleToolParam> param, UIBattleCharacterParam[] chara_list, List<Battle2AI.AIFightEngine.SKILL> skill_list)
	{
		// Battle-tool overload. It drops tools with num 0, with battle_use_flag 0, or with a type
		// other than RECOVERY or ATTACK. Whole-party tools are then checked against live battle
		// state instead of stored character data.
		kind = KIND.TOOL;
		
		IEnumerable<BattleToolParam> enumerable = 
		param
			.OrderBy(e=>e.data.mt_price)
			.ThenBy(e=>e.data.type)
			.ThenBy(e=>e.data.kind)
			.ThenBy(e=>e.data.name)
			.ThenBy(e=>e.data.tool_id) 
			;

		foreach(BattleToolParam e in enumerable)
		{
			// 持数０ならば対象外
			if(e.num==0) continue;
			// 戦闘中に使用できなければ対象外
			if(e.master.battle_use_flag==0) continue;
			// 道具タイプが回復か攻撃以外ならば対象外
			if(e.master.type!=(int)MLConstantEnum.TOOL_KIND.RECOVERY &&
			   e.master.type!=(int)MLConstantEnum.TOOL_KIND.ATTACK) continue;
			
			bool f = true;
			// 全回復は効果するキャラがいなけばれば使用不可
			if(e.master.target_2 == (int)TARGET_2.ONLY_PARTY)
			{
				string effect_id = e.master.tool_effect_id;
				if(effect_id!=null)
				{
					switch(effect_id)
					{
					case "recover_hp":
					case "recover_hp_max":
						// キャラのＨＰがＨＰ最大値と異なるならば使用可
						f = false;
						// IsDead members are skipped, so only a living member below full HP
						// enables the tool.
						foreach(UIBattleCharacterParam chara in chara_list)
						{
							// ＨＰ０はスキップ
							if(chara.IsDead()) continue;
							if(!chara.IsFullHp())
							{
								f = true;
								break;
							}
						}
						break;
						
					case "recover_sp":
					case "recover_sp_per":
					case "recover_sp_max":
					case "recover_sp_base_repair":
						// キャラのＳＰがＳＰ最大値と異なるならば使用可
						f = false;
						// SP lives on m_tank_param, so members with no tank, or with a dead tank,
						// are skipped.
						foreach(UIBattleCharacterParam chara in chara_list)
						{
							// 車が無ければスキップ
							if(chara.m_tank_param==null) continue;
							// ＨＰ０はスキップ
							if(chara.m_tank_param.IsDead()) continue;
							if(!chara.m_tank_param.IsFullSp())
							{
								f = true;
								break;
							}
						}
						break;
						
					case "full_hp_skill_count_max":
						// HPもしくはスキル回数が最大でないキャラがいればば使用可
						f = false;
						// Skill counts prefer live engine state. getSkill looks up the SKILL for
						// this character's index and skill id; if one is found, a limited skill
						// (cmax > 0) whose count differs from cmax enables the tool. Only when no
						// engine entry exists does it fall back to the stored
						// MetalActiveSkillParam check.
						foreach(UIBattleCharacterParam chara2 in chara_list)
						{
							// ＨＰが最大でなければ使用可
							if(!chara2.IsDead() && !chara2.IsFullHp())
							{
								f = true;
								break;
							}

							MLLocalCharaData.CHARADATA chara = MLLocalCharaData.Get(chara2.m_user_character_id);
							foreach(KeyValuePair<long, int> e3 in chara.skillrest_list)
							{
								MetalActiveSkillParam metal = new MetalActiveSkillParam();
								metal.Init(e3.Key);
								metal.use_num = e3.Value;
								
								Battle2AI.AIFightEngine.SKILL ss = getSkill(skill_list, chara.index, metal.master.skill_id);
								if(ss!=null)
								{
									// 使用回数０はスキップ
									if(ss.cmax>0 && ss.cmax!=ss.count)
									{
										f = true;
										break;
									}
								}
								else
								{
									// スキルレベル０はスキップ
									if(metal.user_data.skill_level==0) continue;
									// 使用回数０はスキップ
									if(metal.master.use_max>0 && !metal.IsFullSkillNum())
									{
										f = true;
										break;
									}
								}
							}
						}
						break;
						
					// Enabled when either the member or its tank has FLAME in m_status_temporary.
					// cure_frost below does the same with FREEZE.
					case "cure_burn":
						// 炎上状態のキャラがいれば使用可
						f = false;
						foreach(UIBattleCharacterParam chara in chara_list)
						{
							if(chara.m_status_temporary==MLConstantEnum.STATUS_ABNORMAL.FLAME)
							{
								f = true;
								break;
							}
							if(chara.m_tank_param!=null)
							{
								if(chara.m_tank_param.m_status_temporary==MLConstantEnum.STATUS_ABNORMAL.FLAME)
								{
									f = true;
									break;
								}
							}
						}
						break;
						
					case "cure_frost":
						// 凍結状態のキャラがいれば使用可
						f = false;
						foreach(UIBattleCharacterParam chara in chara_list)
						{
							if(chara.m_status_temporary==MLConstantEnum.STATUS_ABNORMAL.FREEZE)
							{
								f = true;
								break;
							}
							if(chara.m_tank_param!=null)
							{
								if(chara.m_tank_param.m_status_temporary==MLConstantEnum.STATUS_ABNORMAL.FREEZE)
								{
									f = true;
									break;
								}
							}
						}
						break;
						
					// Gas uses its own field: any m_status_gas other than NONE, on the member or
					// its tank, enables the tool.
					case "cure_gas":
						// 毒状態のキャラがいれば使用可
						f = false;
						foreach(UIBattleCharacterParam chara in chara_list)
						{
							if(chara.m_status_gas!=MLConstantEnum.STATUS_ABNORMAL.NONE)
							{
								f = true;
								break;
							}
							if(chara.m_tank_param!=null)
							{
								if(chara.m_tank_param.m_status_gas!=MLConstantEnum.STATUS_ABNORMAL.NONE)
								{
									f = true;
									break;
								}
							}
						}
						break;
						
					// Skill-count part of full_hp_skill_count_max only, with the same engine-first
					// lookup and stored-data fallback.
					case "regain_skill_count_max":
						// スキル回数が最大でないキャラがいればば使用可
						f = false;
						foreach(UIBattleCharacterParam chara2 in chara_list)
						{
							MLLocalCharaData.CHARADATA chara = MLLocalCharaData.Get(chara2.m_user_character_id);
							foreach(KeyValuePair<long, int> e3 in chara.skillrest_list)
							{
								MetalActiveSkillParam metal = new MetalActiveSkillParam();
								metal.Init(e3.Key);
								metal.use_num = e3.Value;
								
								Battle2AI.AIFightEngine.SKILL ss = getSkill(skill_list, chara.index, metal.master.skill_id);
								if(ss!=null)
								{
									// 使用回数０はスキップ
									if(ss.cmax>0 && ss.cmax!=ss.count)
									{
										f = true;
										break;
									}
								}
								else
								{
									// スキルレベル０はスキップ
									if(metal.user_data.skill_level==0) continue;
									// 使用回数０はスキップ
									if(metal.master.use_max>0 && !metal.IsFullSkillNum())
									{
										f = true;
										break;
									}
								}
							}
						}
						break;
					}
				}
			}
			
			AddItem(e, f);
		}
		
		reloadList();

		m_item_list.SetNoneMsg("使用できる道具を所持していません。");

		if(TQ_MainControl.Dungeon_RoomSet_TQ3)
		{
			MLTutorialManager.SetActiveBtn(m_bt_back, null, BtnClick.Once);
		}
	
		return this;
	}

	// ページが切り替わったとき.
	public void onChangePage()
	{
		setList();
	}

	// 一覧表示.
	private void setList()
	{
		// The first index of the page is m_page.now times 30. For example, page 2 shows m_data[60]
		// to m_data[89], stopping early at m_data.Count. The list is cleared first so rows from
		// the previous page do not linger.
		int item_idx = m_page.now * PAGE_ITEM_MAX;
		m_item_list.ClearItem();
		
		for (int i = item_idx; i < item_idx + PAGE_ITEM_MAX; i++)
		{
			if (i >= m_data.Count) {
				break;
			}
			m_item_list.AddItem(m_data[i].m_value, m_data[i].m_enable, false);
		}

		m_item_list.Reposition();
	}

	// 一覧の再設定.
	private void reloadList()
	{
		// Resets to the first page with a page count recomputed from m_data, then draws that page.
		setPage(0);
		setList();
	}

	// ページの初期設定.
	private void setPage(int page_now)
	{
		int item_num = m_data.Count;
		updatePage(page_now, item_num);
	}
	
	/// <summary>
	/// Linear search for the first SKILL with both a matching pid and skill_id. It returns null
	/// when none matches, which callers treat as the cue to fall back to stored skill data.
	/// </summary>
	private Battle2AI.AIFightEngine.SKILL getSkill(List<Battle2AI.AIFightEngine.SKILL> skill_list, int pid, string skill_id)
	{
		foreach(Battle2AI.AIFightEngine.SKILL e in skill_list)
		{
			if(e.pid!=pid) continue;
			if(e.skill_id==skill_id) return e;
		}
		
		return null;
	}
}
