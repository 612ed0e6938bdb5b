/*
 * A modal that shows the party as possible targets for a skill or tool, marks which members the
 * effect can apply to, and returns the member the player clicks. Each Args overload clears the
 * shared PassingData, then setSkill or setTool shows the item and decides between character slots
 * and tank slots. setTarget then fills and shows one slot per list entry, and setButtonAction adds
 * click handlers that record the choice and close the modal. Return hands back the PassingData.
 * CloseCancel clears it first, so a cancelled pick returns all-null fields.
 */
using System.Collections.Generic;
using UnityEngine;
using UniLinq;

public class BattleModalTargetSelect : UIModalPassingData<BattleModalTargetSelect.PassingData>
{
	/// <summary>
	/// Size of both slot arrays; setTarget indexes them by position in the incoming list, so the
	/// list has to fit in these slots.
	/// </summary>
	private const int CHARA_MAX = 4;

	/// <summary>
	/// Chooses which slot array setTarget fills and which status fields the cure checks read: HUMAN
	/// uses m_parts_chara, TANK uses m_parts_tank.
	/// </summary>
	private enum TARGET
	{
		HUMAN,
		TANK
	}

	/// <summary>
	/// Result of the modal. A click sets either the character pair of fields or the tank pair;
	/// after Reset the pair that is not set stays null.
	/// </summary>
	public class PassingData
	{
		public MLLocalCharaData.CHARADATA m_chara_param;

		public MLLocalCharaData.CHARADATA m_tank_param;

		public UIBattleCharacterParam m_battle_chara_param;

		public UIBattleTankParam m_battle_tank_param;

		public PassingData()
		{
			this.Reset();
		}

		/// <summary>
		/// Args calls this first, so a reused modal never returns an earlier pick, and CloseCancel
		/// calls it so a cancel returns nulls.
		/// </summary>
		public void Reset()
		{
			this.m_chara_param = null;
			this.m_tank_param = null;
			this.m_battle_chara_param = null;
			this.m_battle_tank_param = null;
		}
	}

	public BattlePartsTargetItem m_parts_item;

	public BattlePartsTargetChara[] m_parts_chara = new BattlePartsTargetChara[CHARA_MAX];

	public BattlePartsTargetTank[] m_parts_tank = new BattlePartsTargetTank[CHARA_MAX];

	[HideInInspector]
	public BattleModalTargetSelect.PassingData m_passing_data = new BattleModalTargetSelect.PassingData();

	/// <summary>
	/// setSkill and setTool write this before setTarget reads it, which is why every Args overload
	/// calls them in that order.
	/// </summary>
	private BattleModalTargetSelect.TARGET m_target;

	public BattleModalTargetSelect()
	{
	}

	/// <summary>
	/// The local-record overloads filter with MLLocalCharaData fields. The battle overloads below
	/// also take the AI skill list, which is read only for regain_skill_count_max.
	/// </summary>
	public BattleModalTargetSelect Args(MLLocalCharaData.CHARADATA[] chara_list, MetalActiveSkillParam skill_param)
	{
		this.m_passing_data.Reset();
		this.setSkill(skill_param);
		this.setTarget(chara_list, skill_param.master.skill_effect_id);
		this.setButtonAction();
		return this;
	}

	public BattleModalTargetSelect Args(MLLocalCharaData.CHARADATA[] chara_list, NR_parts_user_tool user_tool)
	{
		this.m_passing_data.Reset();
		this.setTool(user_tool);
		this.setTarget(chara_list, user_tool.master_data.tool_effect_id);
		this.setButtonAction();
		return this;
	}

	public BattleModalTargetSelect Args(UIBattleCharacterParam[] chara_list, BattleSkillParam skill_param, List<Battle2AI.AIFightEngine.SKILL> skill_list)
	{
		this.m_passing_data.Reset();
		this.setSkill(skill_param);
		this.setTarget(chara_list, skill_param.skill_effect_id, skill_list);
		this.setButtonAction();
		return this;
	}

	public BattleModalTargetSelect Args(UIBattleCharacterParam[] chara_list, BattleToolParam tool_param, List<Battle2AI.AIFightEngine.SKILL> skill_list)
	{
		this.m_passing_data.Reset();
		this.setTool(tool_param);
		this.setTarget(chara_list, tool_param.master.tool_effect_id, skill_list);
		this.setButtonAction();
		return this;
	}

	public override BattleModalTargetSelect.PassingData Return()
	{
		return this.m_passing_data;
	}

	private void setSkill(MetalActiveSkillParam skill_param)
	{
		this.m_parts_item.SetSkill(skill_param);
		// A target_3 value of 3 selects tank slots. Any other value, including 0, selects
		// character slots.
		this.m_target = ((skill_param.master.target_3 != 3) ? BattleModalTargetSelect.TARGET.HUMAN : BattleModalTargetSelect.TARGET.TANK);
	}

	private void setTool(NR_parts_user_tool tool_param)
	{
		this.m_parts_item.SetTool(tool_param);
		// Same rule as setSkill, applied to the tool's type field.
		this.m_target = ((tool_param.master_data.type != 3) ? BattleModalTargetSelect.TARGET.HUMAN : BattleModalTargetSelect.TARGET.TANK);
	}

	private void setSkill(BattleSkillParam skill_param)
	{
		this.m_parts_item.SetSkill(skill_param);
		this.m_target = ((skill_param.target_3 != 3) ? BattleModalTargetSelect.TARGET.HUMAN : BattleModalTargetSelect.TARGET.TANK);
	}

	private void setTool(BattleToolParam tool_param)
	{
		this.m_parts_item.SetTool(tool_param);
		this.m_target = ((tool_param.master.type != 3) ? BattleModalTargetSelect.TARGET.HUMAN : BattleModalTargetSelect.TARGET.TANK);
	}

	/// <summary>
	/// Hides every slot first so none stays visible from an earlier call; a null list leaves all
	/// slots hidden. idx advances for every entry, even one that gets no slot, so slot index always
	/// equals list position. flag starts true and means the slot can be chosen.
	/// </summary>
	private void setTarget(MLLocalCharaData.CHARADATA[] chara_list, string effect_id)
	{
		this.m_parts_chara.Do(delegate(BattlePartsTargetChara e)
		{
			e.gameObject.SetActive(false);
		});
		this.m_parts_tank.Do(delegate(BattlePartsTargetTank e)
		{
			e.gameObject.SetActive(false);
		});
		if (chara_list == null)
		{
			return;
		}
		int idx = 0;
		chara_list.Do(delegate(MLLocalCharaData.CHARADATA e)
		{
			bool flag = true;
			// For increase_gloss, an entry whose character_class is not 210 gets no slot at all;
			// its slot stays hidden but its index is still used up.
			if (effect_id == "increase_gloss" && e.character_class != 210)
			{
				idx++;
				return;
			}
			// Resurrect effects replace the alive checks. For example, hp 0 with lp 2 can be
			// chosen, and hp 0 with lp 0 cannot. The SP variants apply the same test to sp and
			// lp_tank.
			if (effect_id == "resurrect_hp_max")
			{
				flag = (e.hp <= 0 && e.lp > 0);
			}
			else if (effect_id == "resurrect_sp_fix" || effect_id == "resurrect_sp_max" || effect_id == "resurrect_sp")
			{
				flag = (e.sp <= 0 && e.lp_tank > 0);
			}
			else if (this.m_target == BattleModalTargetSelect.TARGET.HUMAN && e.hp <= 0)
			{
				flag = false;
			}
			else if (this.m_target == BattleModalTargetSelect.TARGET.TANK && e.sp <= 0)
			{
				flag = false;
			}
			else
			{
				// Only living targets reach this switch. An effect id not listed here leaves flag
				// true, so any living target can be chosen.
				string key;
				switch (key = effect_id)
				{
				case "recover_hp":
				case "recover_hp_max":
					// Needs some HP missing: with hp_max_cur 100, hp 100 gives 0 and disables the
					// slot, while hp 60 gives 40 and allows it.
					if (e.hp_max_cur - e.hp <= 0)
					{
						flag = false;
					}
					break;
				case "recover_sp":
				case "recover_sp_per":
				case "recover_sp_max":
				case "recover_sp_base_repair":
					// Same test for SP, using sp_msx_cur as the maximum.
					if (e.sp_msx_cur - e.sp <= 0)
					{
						flag = false;
					}
					break;
				// Each single-status cure reads the character or tank status named by m_target and
				// allows only targets with that exact status.
				case "cure_poison":
					if (this.m_target == BattleModalTargetSelect.TARGET.HUMAN)
					{
						if (e.chara_status_continuous != MLConstantEnum.STATUS_ABNORMAL.POISON)
						{
							flag = false;
						}
					}
					else if (e.tank_status_continuous != MLConstantEnum.STATUS_ABNORMAL.POISON)
					{
						flag = false;
					}
					break;
				case "cure_acid":
					if (this.m_target == BattleModalTargetSelect.TARGET.HUMAN)
					{
						if (e.chara_status_continuous != MLConstantEnum.STATUS_ABNORMAL.ACID)
						{
							flag = false;
						}
					}
					else if (e.tank_status_continuous != MLConstantEnum.STATUS_ABNORMAL.ACID)
					{
						flag = false;
					}
					break;
				case "cure_paralysis":
					if (this.m_target == BattleModalTargetSelect.TARGET.HUMAN)
					{
						if (e.chara_status_continuous != MLConstantEnum.STATUS_ABNORMAL.PARALYSIS)
						{
							flag = false;
						}
					}
					else if (e.tank_status_continuous != MLConstantEnum.STATUS_ABNORMAL.PARALYSIS)
					{
						flag = false;
					}
					break;
				// Any continuous status other than NONE qualifies.
				case "cure_poison_oxide_paralysis":
					if (this.m_target == BattleModalTargetSelect.TARGET.HUMAN)
					{
						if (e.chara_status_continuous == MLConstantEnum.STATUS_ABNORMAL.NONE)
						{
							flag = false;
						}
					}
					else if (e.tank_status_continuous == MLConstantEnum.STATUS_ABNORMAL.NONE)
					{
						flag = false;
					}
					break;
				case "regain_skill_count_max":
					// Starts false and turns true on the first skill that has a level, has a
					// positive use_max and is not at full uses. break leaves only the foreach.
					flag = false;
					foreach (KeyValuePair<long, int> current in e.skillrest_list)
					{
						MetalActiveSkillParam metalActiveSkillParam = new MetalActiveSkillParam();
						metalActiveSkillParam.Init(current.Key);
						metalActiveSkillParam.use_num = current.Value;
						if (metalActiveSkillParam.user_data.skill_level != 0)
						{
							if (metalActiveSkillParam.master.use_max > 0)
							{
								if (!metalActiveSkillParam.IsFullSkillNum())
								{
									flag = true;
									break;
								}
							}
						}
					}
					break;
				case "increase_gloss":
				{
					NR_parts_user_character_param userCharacterParamData = Global.param.user.GetUserCharacterParamData(e.user_character_id, true);
					// A gloss of 9999 or more disables the target.
					if (userCharacterParamData.gloss >= 9999)
					{
						flag = false;
					}
					break;
				}
				}
			}
			// The slot receives the entry, its flag and a callback that stores e. For tank slots
			// the same record goes into m_tank_param.
			if (this.m_target == BattleModalTargetSelect.TARGET.HUMAN)
			{
				this.m_parts_chara[idx].SetChara(e, flag, delegate
				{
					this.m_passing_data.m_chara_param = e;
				});
				this.m_parts_chara[idx].gameObject.SetActive(true);
			}
			else
			{
				this.m_parts_tank[idx].SetTank(e, flag, delegate
				{
					this.m_passing_data.m_tank_param = e;
				});
				this.m_parts_tank[idx].gameObject.SetActive(true);
			}
			idx++;
		});
	}

	/// <summary>
	/// Battle-side version of the filter. It uses the IsDead and IsFull helpers, skips tank checks
	/// for entries without m_tank_param, and adds the temporary-status, gas and cover cases.
	/// </summary>
	private void setTarget(UIBattleCharacterParam[] chara_list, string effect_id, List<Battle2AI.AIFightEngine.SKILL> skill_list)
	{
		this.m_parts_chara.Do(delegate(BattlePartsTargetChara e)
		{
			e.gameObject.SetActive(false);
		});
		this.m_parts_tank.Do(delegate(BattlePartsTargetTank e)
		{
			e.gameObject.SetActive(false);
		});
		if (chara_list == null)
		{
			return;
		}
		// The acting character is the entry with m_turn_no 1, or the first entry if there is none;
		// the cover effects exclude it.
		UIBattleCharacterParam use_character = chara_list.FirstOrDefault((UIBattleCharacterParam e) => e.m_turn_no == 1);
		if (use_character == null)
		{
			use_character = chara_list[0];
		}
		int idx = 0;
		chara_list.Do(delegate(UIBattleCharacterParam e)
		{
			bool flag = true;
			if (effect_id == "resurrect_hp_max")
			{
				flag = (e.IsDead() && e.m_lp > 0);
			}
			else if (effect_id == "resurrect_sp_fix" || effect_id == "resurrect_sp_max" || effect_id == "resurrect_sp")
			{
				// An entry without a tank cannot take a tank resurrect.
				if (e.m_tank_param == null)
				{
					flag = false;
				}
				else
				{
					flag = (e.m_tank_param.IsDead() && e.m_tank_param.m_lp > 0);
				}
			}
			else if (this.m_target == BattleModalTargetSelect.TARGET.HUMAN && e.IsDead())
			{
				flag = false;
			}
			else if (this.m_target == BattleModalTargetSelect.TARGET.TANK && e.m_tank_param != null && e.m_tank_param.IsDead())
			{
				flag = false;
			}
			else
			{
				string key;
				switch (key = effect_id)
				{
				case "recover_hp":
				case "recover_hp_max":
					if (e.IsFullHp())
					{
						flag = false;
					}
					break;
				case "recover_sp":
				case "recover_sp_per":
				case "recover_sp_max":
				case "recover_sp_base_repair":
					// An entry without a tank keeps flag true here.
					if (e.m_tank_param != null && e.m_tank_param.IsFullSp())
					{
						flag = false;
					}
					break;
				case "cure_poison":
					if (this.m_target == BattleModalTargetSelect.TARGET.HUMAN)
					{
						if (e.m_status_continuous != MLConstantEnum.STATUS_ABNORMAL.POISON)
						{
							flag = false;
						}
					}
					else if (e.m_tank_param != null && e.m_tank_param.m_status_continuous != MLConstantEnum.STATUS_ABNORMAL.POISON)
					{
						flag = false;
					}
					break;
				case "cure_acid":
					if (this.m_target == BattleModalTargetSelect.TARGET.HUMAN)
					{
						if (e.m_status_continuous != MLConstantEnum.STATUS_ABNORMAL.ACID)
						{
							flag = false;
						}
					}
					else if (e.m_tank_param != null && e.m_tank_param.m_status_continuous != MLConstantEnum.STATUS_ABNORMAL.ACID)
					{
						flag = false;
					}
					break;
				case "cure_paralysis":
					if (this.m_target == BattleModalTargetSelect.TARGET.HUMAN)
					{
						if (e.m_status_continuous != MLConstantEnum.STATUS_ABNORMAL.PARALYSIS)
						{
							flag = false;
						}
					}
					else if (e.m_tank_param != null && e.m_tank_param.m_status_continuous != MLConstantEnum.STATUS_ABNORMAL.PARALYSIS)
					{
						flag = false;
					}
					break;
				// Sleep, confuse, burn and frost are read from m_status_temporary rather than
				// m_status_continuous.
				case "cure_sleep":
					if (this.m_target == BattleModalTargetSelect.TARGET.HUMAN)
					{
						if (e.m_status_temporary != MLConstantEnum.STATUS_ABNORMAL.SLEEP)
						{
							flag = false;
						}
					}
					else if (e.m_tank_param != null && e.m_tank_param.m_status_temporary != MLConstantEnum.STATUS_ABNORMAL.SLEEP)
					{
						flag = false;
					}
					break;
				case "cure_confuse":
					if (this.m_target == BattleModalTargetSelect.TARGET.HUMAN)
					{
						if (e.m_status_temporary != MLConstantEnum.STATUS_ABNORMAL.CONFUSE)
						{
							flag = false;
						}
					}
					else if (e.m_tank_param != null && e.m_tank_param.m_status_temporary != MLConstantEnum.STATUS_ABNORMAL.CONFUSE)
					{
						flag = false;
					}
					break;
				case "cure_burn":
					if (this.m_target == BattleModalTargetSelect.TARGET.HUMAN)
					{
						if (e.m_status_temporary != MLConstantEnum.STATUS_ABNORMAL.FLAME)
						{
							flag = false;
						}
					}
					else if (e.m_tank_param != null && e.m_tank_param.m_status_temporary != MLConstantEnum.STATUS_ABNORMAL.FLAME)
					{
						flag = false;
					}
					break;
				case "cure_frost":
					if (this.m_target == BattleModalTargetSelect.TARGET.HUMAN)
					{
						if (e.m_status_temporary != MLConstantEnum.STATUS_ABNORMAL.FREEZE)
						{
							flag = false;
						}
					}
					else if (e.m_tank_param != null && e.m_tank_param.m_status_temporary != MLConstantEnum.STATUS_ABNORMAL.FREEZE)
					{
						flag = false;
					}
					break;
				// Gas has its own status field, and any value other than NONE qualifies.
				case "cure_gas":
					if (this.m_target == BattleModalTargetSelect.TARGET.HUMAN)
					{
						if (e.m_status_gas == MLConstantEnum.STATUS_ABNORMAL.NONE)
						{
							flag = false;
						}
					}
					else if (e.m_tank_param != null && e.m_tank_param.m_status_gas == MLConstantEnum.STATUS_ABNORMAL.NONE)
					{
						flag = false;
					}
					break;
				case "cure_poison_oxide_paralysis":
					if (this.m_target == BattleModalTargetSelect.TARGET.HUMAN)
					{
						if (e.m_status_continuous == MLConstantEnum.STATUS_ABNORMAL.NONE)
						{
							flag = false;
						}
					}
					else if (e.m_tank_param != null && e.m_tank_param.m_status_continuous == MLConstantEnum.STATUS_ABNORMAL.NONE)
					{
						flag = false;
					}
					break;
				case "regain_skill_count_max":
				{
					flag = false;
					// Skills are listed from the local record, but a live AI entry, when present,
					// decides. For example, cmax 3 with count 1 qualifies, and cmax 3 with count 3
					// does not.
					MLLocalCharaData.CHARADATA chara_data = MLLocalCharaData.Get(e.m_user_character_id);
					foreach (KeyValuePair<long, int> current in chara_data.skillrest_list)
					{
						MetalActiveSkillParam metalActiveSkillParam = new MetalActiveSkillParam();
						metalActiveSkillParam.Init(current.Key);
						metalActiveSkillParam.use_num = current.Value;
						Battle2AI.AIFightEngine.SKILL skill = this.getSkill(skill_list, chara_data.index, metalActiveSkillParam.master.skill_id);
						if (skill != null)
						{
							if (skill.cmax > 0 && skill.cmax != skill.count)
							{
								flag = true;
								break;
							}
						}
						else if (metalActiveSkillParam.user_data.skill_level != 0)
						{
							if (metalActiveSkillParam.master.use_max > 0)
							{
								if (!metalActiveSkillParam.IsFullSkillNum())
								{
									flag = true;
									break;
								}
							}
						}
					}
					break;
				}
				case "cover_last":
				case "cover":
					if (e.m_user_character_id == use_character.m_user_character_id)
					{
						flag = false;
					}
					break;
				}
			}
			// In tank mode, an entry with no m_tank_param gets no slot and stays hidden, but idx
			// still advances.
			if (this.m_target == BattleModalTargetSelect.TARGET.HUMAN)
			{
				this.m_parts_chara[idx].SetChara(e, flag, delegate
				{
					this.m_passing_data.m_battle_chara_param = e;
				});
				this.m_parts_chara[idx].gameObject.SetActive(true);
			}
			else if (e.m_tank_param != null)
			{
				this.m_parts_tank[idx].SetTank(e.m_tank_param, flag, delegate
				{
					this.m_passing_data.m_battle_tank_param = e.m_tank_param;
				});
				this.m_parts_tank[idx].gameObject.SetActive(true);
			}
			idx++;
		});
	}

	/// <summary>
	/// Linear search for the first entry matching both pid and skill_id. Returns null when none
	/// matches, and the caller then falls back to the local skill data.
	/// </summary>
	private Battle2AI.AIFightEngine.SKILL getSkill(List<Battle2AI.AIFightEngine.SKILL> skill_list, int pid, string skill_id)
	{
		using (List<Battle2AI.AIFightEngine.SKILL>.Enumerator enumerator = skill_list.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				Battle2AI.AIFightEngine.SKILL current = enumerator.Current;
				if (current.pid == pid)
				{
					if (current.skill_id == skill_id)
					{
						return current;
					}
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Adds one click handler to every non-null slot that has a UIButton. The handler copies both
	/// data fields stored on the slot into m_passing_data, then closes the modal.
	/// </summary>
	private void setButtonAction()
	{
		(from e in this.m_parts_chara.NotNull<BattlePartsTargetChara>()
		select new
		{
			e,
			b = e.GetComponent<UIButton>()
		} into e
		where e.b != null
		select e).Do(e =>
		{
			BattlePartsTargetChara parts = e.e;
			e.b.onClick.Add(new NGUIEventDelegate.Callback(delegate
			{
				this.m_passing_data.m_chara_param = parts.m_metal_charaData;
				this.m_passing_data.m_battle_chara_param = parts.m_battle_param;
				this.modal.Close();
			}));
		});
		(from e in this.m_parts_tank.NotNull<BattlePartsTargetTank>()
		select new
		{
			e,
			b = e.GetComponent<UIButton>()
		} into e
		where e.b != null
		select e).Do(e =>
		{
			BattlePartsTargetTank parts = e.e;
			e.b.onClick.Add(new NGUIEventDelegate.Callback(delegate
			{
				this.m_passing_data.m_tank_param = parts.m_metal_tank;
				this.m_passing_data.m_battle_tank_param = parts.m_battle_param;
				this.modal.Close();
			}));
		});
	}

	/// <summary>
	/// Clears the pick before closing so Return yields all nulls.
	/// </summary>
	public void CloseCancel()
	{
		this.m_passing_data.Reset();
		this.modal.Close();
	}
}
