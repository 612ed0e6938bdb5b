/*
 * Builds the battle AI's unit records from the user's saved data and the master tables, and
 * answers queries over the shared static unit lists. player_Set and tank_Set each assemble a
 * CHARADATA_AI from user records, locally saved HP and skill counts, equipment skills and a
 * fallback weapon. tank_Set reads playerList at the same index to add a crew bonus, so players
 * must be set up before tanks for that bonus to apply. speed_calc turns playerList, tankList and
 * enemyList into a turn order and writes attackOrder back onto the units. In that order, indices
 * below 10 are player slots and indices of 10 or more are enemy slots offset by 10. The enemy area
 * and group helpers manage slot membership in the static enemyArea and enemyGroup lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Battle2AI
{
	public partial class AIFightEngine
	{
		/// <summary>
		/// Collects the skills of every playerList entry, with no active or dead check, and takes
		/// nothing from tankList.
		/// </summary>
		public static List<AIFightEngine.SKILL> getAllPlayerSkill()
		{
			List<AIFightEngine.SKILL> list = new List<AIFightEngine.SKILL>();
			foreach (AIFightEngine.CHARADATA_AI player in AIFightEngine.playerList)
			{
				foreach (AIFightEngine.SKILL skill in player.skillEntry)
				{
					list.Add(skill);
				}
			}
			return list;
		}

		/// <summary>
		/// Returns the skills of active, living players whose effect_id equals sid, sorted by val
		/// from highest to lowest. For example, vals 5, 20 and 10 come back as 20, 10, 5, so
		/// callers can read [0] as the strongest. List.Sort is not stable, so skills with equal val
		/// have no fixed order.
		/// </summary>
		public static List<AIFightEngine.SKILL> skill_player_search(string sid)
		{
			List<AIFightEngine.SKILL> list = new List<AIFightEngine.SKILL>();
			foreach (AIFightEngine.CHARADATA_AI player in AIFightEngine.playerList)
			{
				if (player.active() && !player.dead)
				{
					foreach (AIFightEngine.SKILL skill in player.skillEntry)
					{
						if (skill.effect_id == sid)
						{
							list.Add(skill);
						}
					}
				}
			}
			if (list.Count != 0)
			{
				list.Sort((AIFightEngine.SKILL a, AIFightEngine.SKILL b) => b.val - a.val);
			}
			return list;
		}

		/// <summary>
		/// Works like skill_player_search, but also takes skills from tanks that are active, alive
		/// and have ride set. All of these skills are merged into one list before the descending
		/// sort by val.
		/// </summary>
		public static List<AIFightEngine.SKILL> skill_player_search_all(string sid)
		{
			List<AIFightEngine.SKILL> list = new List<AIFightEngine.SKILL>();
			foreach (AIFightEngine.CHARADATA_AI player in AIFightEngine.playerList)
			{
				if (player.active() && !player.dead)
				{
					foreach (AIFightEngine.SKILL skill in player.skillEntry)
					{
						if (skill.effect_id == sid)
						{
							list.Add(skill);
						}
					}
				}
			}
			foreach (AIFightEngine.CHARADATA_AI tank in AIFightEngine.tankList)
			{
				if (tank.active() && !tank.dead && tank.ride)
				{
					foreach (AIFightEngine.SKILL skill in tank.skillEntry)
					{
						if (skill.effect_id == sid)
						{
							list.Add(skill);
						}
					}
				}
			}
			if (list.Count != 0)
			{
				list.Sort((AIFightEngine.SKILL a, AIFightEngine.SKILL b) => b.val - a.val);
			}
			return list;
		}

		/// <summary>
		/// An id of 0 yields an empty slot that carries only index and id. Otherwise the
		/// character's user record, stats, equipment skills, saved battle state and doping are
		/// merged into one unit.
		/// </summary>
		public static AIFightEngine.CHARADATA_AI player_Set(long id, int i, AIFightEngine.UNIT_TYPE u = AIFightEngine.UNIT_TYPE.NONE)
		{
			MLDebug.Action(delegate
			{
			});
			AIFightEngine.CHARADATA_AI chara = new AIFightEngine.CHARADATA_AI();
			if (id == 0L)
			{
				MLDebug.Action(delegate
				{
				});
				chara.index = i;
				chara.id = 0L;
				MLDebug.Action(delegate
				{
					DebugParamPrint("noent " + chara.name, chara.param, chara.hp, chara.index, (int)chara.id);
				});
				return chara;
			}
			MLDebug.Action(delegate
			{
			});
			NR_parts_user_character chr = Global.param.user.GetUserCharacterData(id, true);
			NR_parts_user_character_param characterParam = Global.param.user.GetUserCharacterParamData(id, true);
			NR_parts_mst_init_character mst_init_character = Global.param.master.GetMstInitCharacterDataByGenderAndClass(chr.gender, chr.character_class, true);
			MLDebug.Action(delegate
			{
			});
			chara.index = i;
			chara.id = id;
			chara.enemy_id = string.Empty;
			chara.character_class = chr.character_class;
			chara.name = chr.name;
			chara.gender = chr.gender;
			chara.level = characterParam.level;
			chara.exp = characterParam.exp;
			// A character_class of 200 or more becomes ANIMAL, so class 201 is an animal and class
			// 150 is a player.
			if (chara.character_class >= 200)
			{
				chara.memberType = AIFightEngine.UNIT_TYPE.ANIMAL;
			}
			else
			{
				chara.memberType = AIFightEngine.UNIT_TYPE.PLAYER;
			}
			chara.param = new AIFightEngine.PARAM_AI(characterParam, mst_init_character);
			// Current HP comes only from the locally saved record. Without that record, hp and
			// hp_max keep whatever the constructor set.
			MLLocalCharaData.CHARADATA localData = MLLocalCharaData.Get(chr.user_character_id);
			if (localData != null)
			{
				chara.hp = localData.hp;
				chara.hp_max = localData.hp_max_cur;
			}
			chara.lp = characterParam.lp;
			chara.lp_max = chara.lp;
			chara.dead = false;
			if (chara.hp == 0.0)
			{
				chara.dead = true;
			}
			// With no local record the character is taken as not riding and keeps its default rest
			// counts.
			chara.ride = localData != null && localData.bRideTank;
			// Scans the whole user skill list, keeping this character's skills and skipping any
			// with skill_level 0.
			foreach (KeyValuePair<long, NR_parts_user_character_skill> pair in Global.param.user.user_character_skill_list)
			{
				NR_parts_user_character_skill skill = pair.Value;
				if (id == skill.user_character_id && skill.skill_level != 0)
				{
					MLDebug.Action(delegate
					{
					});
					chara.skillEntry.Add(AIFightEngine.PlayerSkillSet(skill.skill_id, skill.skill_level, chara.index));
				}
			}
			MLDebug.Action(delegate
			{
			});
			// An equipment id of 0 means an empty slot. Each filled slot adds the skills of its
			// weapon or armor.
			if (chr.user_weapon_id_1 != 0L)
			{
				chara.PlayerWeaponSkillSet(chr.user_weapon_id_1);
			}
			if (chr.user_weapon_id_2 != 0L)
			{
				chara.PlayerWeaponSkillSet(chr.user_weapon_id_2);
			}
			if (chr.user_weapon_id_3 != 0L)
			{
				chara.PlayerWeaponSkillSet(chr.user_weapon_id_3);
			}
			if (chr.user_head_id != 0L)
			{
				chara.PlayerArmorSkillSet(chr.user_head_id);
			}
			if (chr.user_upper_body_id != 0L)
			{
				chara.PlayerArmorSkillSet(chr.user_upper_body_id);
			}
			if (chr.user_lower_body_id != 0L)
			{
				chara.PlayerArmorSkillSet(chr.user_lower_body_id);
			}
			if (chr.user_hand_id != 0L)
			{
				chara.PlayerArmorSkillSet(chr.user_hand_id);
			}
			if (chr.user_foot_id != 0L)
			{
				chara.PlayerArmorSkillSet(chr.user_foot_id);
			}
			if (chr.user_upper_accessory_id != 0L)
			{
				chara.PlayerArmorSkillSet(chr.user_upper_accessory_id);
			}
			if (chr.user_lower_accessory_id != 0L)
			{
				chara.PlayerArmorSkillSet(chr.user_lower_accessory_id);
			}
			if (chr.user_face_accessory_id != 0L)
			{
				chara.PlayerArmorSkillSet(chr.user_face_accessory_id);
			}
			if (chr.user_other_id != 0L)
			{
				chara.PlayerArmorSkillSet(chr.user_other_id);
			}
			MLDebug.Action(delegate
			{
			});
			// The if governs the whole foreach. Saved remaining uses are matched by converting
			// each saved key through Battle2DB.Get_skill_id. A skill with cmax -1 is forced to
			// count -1 whatever was saved.
			if (localData != null)
			foreach (AIFightEngine.SKILL entry in chara.skillEntry)
			{
				foreach (long restId in localData.skillrest_list.Keys)
				{
					if (entry.skill_id == Battle2DB.Get_skill_id(restId))
					{
						if (entry.cmax == -1)
						{
							entry.count = -1;
						}
						else
						{
							entry.count = localData.skillrest_list[restId];
						}
					}
				}
			}
			// When no equipment supplied a weapon stat, the first master weapon with item_id
			// HW_99999 is added. This lets selectWeapon below become 0 rather than -1.
			if (chara.weaponStat.Count == 0)
			{
				foreach (KeyValuePair<string, NR_parts_mst_character_weapon> weapon in Global.param.master.mst_character_weapon_list)
				{
					if (weapon.Value.item_id == "HW_99999")
					{
						AIFightEngine.WEAPON_STAT stat = new AIFightEngine.WEAPON_STAT();
						stat.setSatatus(weapon.Value, 99999L);
						chara.weaponStat.Add(stat);
						break;
					}
				}
			}
			MLDebug.Action(delegate
			{
			});
			// -1 means no usable weapon, and 0 selects the first weapon stat.
			chara.selectWeapon = -1;
			if (chara.weaponStat.Count > 0)
			{
				chara.selectWeapon = 0;
			}
			// For gender 0 the battle data is loaded from init characters of the same class. The
			// loop does not break, so if several entries match, the last one wins. The "ANIMAL"
			// enemy_id is what speed_calc checks to report the unit as ANIMAL.
			if (chara.gender == 0)
			{
				foreach (KeyValuePair<string, NR_parts_mst_init_character> init in Global.param.master.mst_init_character_list)
				{
					if (init.Value.character_class == chara.character_class)
					{
						chara.enemy_id = "ANIMAL";
						chara.battle_id = init.Value.battle_id;
						chara.bid = GetEntry_battle_id(chara.battle_id);
						chara.pattern_id = Global.param.master.mst_battle_list[chara.battle_id].battle_pattern_id;
						chara.battleStat = setEnemyBattle(chara.battle_id);
					}
				}
			}
			// Each EX_ALWAYS skill with sid "up_hp" scales hp_max by its val as a percentage. For
			// example, hp_max 200 with val 25 becomes 200 × 1.25 = 250, and a second such skill
			// compounds on that. hp itself is not changed.
			List<AIFightEngine.SKILL> list = skill_search(chara.skillEntry, AIFightEngine.SKILL_TURN.EX_ALWAYS);
			MLDebug.Action(delegate
			{
			});
			if (list.Count != 0)
			{
				foreach (AIFightEngine.SKILL exSkill in list)
				{
					MLDebug.Action(delegate
					{
					});
					if (exSkill.sid == "up_hp")
					{
						MLDebug.Action(delegate
						{
						});
						chara.hp_max *= exSkill.val / 100f + 1f;
					}
				}
			}
			// Doping is added to param last, after all skill and weapon setup.
			NR_parts_user_doping userDoping = Global.param.user.GetUserDoping();
			if (userDoping != null)
			{
				MLDebug.Action(delegate
				{
				});
				chara.param.addSatatus(userDoping);
			}
			MLDebug.Action(delegate
			{
			});
			MLDebug.Action(delegate
			{
			});
			MLDebug.Action(delegate
			{
				DebugParamPrint(chara.name, chara.param, chara.hp, chara.index, (int)chara.id);
			});
			return chara;
		}

		/// <summary>
		/// A tid of 0 yields an empty slot, as in player_Set. Otherwise the tank's shells, parts
		/// skills, fixed weapon and crew bonus are assembled.
		/// </summary>
		public static AIFightEngine.CHARADATA_AI tank_Set(long tid, int i, AIFightEngine.PARAM_AI pl)
		{
			AIFightEngine.CHARADATA_AI chara = new AIFightEngine.CHARADATA_AI();
			if (tid == 0L)
			{
				MLDebug.Action(delegate
				{
				});
				chara.index = i;
				chara.id = 0L;
				MLDebug.Action(delegate
				{
					DebugParamPrint("noent " + chara.name, chara.param, chara.hp, chara.index, (int)chara.id);
				});
				return chara;
			}
			NR_parts_user_tank tank = Global.param.user.GetUserTankData(tid, true);
			chara.index = i;
			chara.id = tid;
			chara.enemy_id = string.Empty;
			chara.memberType = AIFightEngine.UNIT_TYPE.TANK;
			chara.name = tank.name;
			chara.param = new AIFightEngine.PARAM_AI();
			chara.cparam = new AIFightEngine.PARAM_AI();
			MLDebug.Action(delegate
			{
			});
			// The shell JSON decodes to a map from shell id to count. Only ids found in the master
			// shell list become shellEntry skills, each carrying its count, effect and target.
			if (tank.user_shell_json.Length != 0)
			{
				Dictionary<string, int> shells = TankDataUtil.Instance.EncodeObject(tank.user_shell_json);
				foreach (KeyValuePair<string, int> shell in shells)
				{
					MLDebug.Action(delegate
					{
					});
					foreach (KeyValuePair<string, NR_parts_mst_tank_shell> mstShell in Global.param.master.mst_tank_shell_list)
					{
						if (mstShell.Key == shell.Key)
						{
							chara.shellEntry.Add(new AIFightEngine.SKILL
							{
								sid = shell.Key,
								pid = chara.index,
								count = shell.Value,
								effect_id = mstShell.Value.tank_shell_effect_id,
								target_1 = mstShell.Value.attack_target_type
							});
							break;
						}
					}
				}
				MLDebug.Action(delegate
				{
					foreach (AIFightEngine.SKILL entry in chara.shellEntry)
					{
					}
				});
			}
			// A tank's sp and sp_msx_cur serve as its hp and hp_max. The tank starts with ride
			// false, and sp 0 marks it dead.
			MLLocalCharaData.CHARADATA localData = MLLocalCharaData.Get_byTankId(tid);
			if (localData != null)
			{
				chara.hp = localData.sp;
				chara.hp_max = localData.sp_msx_cur;
			}
			chara.lp = tank.lp;
			chara.lp_max = tank.lp;
			chara.ride = false;
			if (chara.hp == 0.0)
			{
				chara.dead = true;
			}
			else
			{
				chara.dead = false;
			}
			// The chassis id is read from the fetched tank record, while turret, wheel and unit
			// lists are read again through user_tank_list[tid].
			chara.TankBaseSkillSet(tank.user_chassis_id);
			chara.TankPartsSkillSet(tank.user_chassis_weapon_id_1);
			chara.TankPartsSkillSet(tank.user_chassis_weapon_id_2);
			chara.TankPartsSkillSet(tank.user_chassis_weapon_id_3);
			chara.TankBaseSkillSet(Global.param.user.user_tank_list[tid].user_turret_id);
			chara.TankPartsSkillSet(Global.param.user.user_tank_list[tid].user_turret_weapon_id_1);
			chara.TankPartsSkillSet(Global.param.user.user_tank_list[tid].user_turret_weapon_id_2);
			chara.TankPartsSkillSet(Global.param.user.user_tank_list[tid].user_turret_weapon_id_3);
			chara.TankBaseSkillSet(Global.param.user.user_tank_list[tid].user_wheel_id);
			chara.TankEtcSkillSet(Global.param.user.user_tank_list[tid].user_cunit_id_list);
			chara.TankEtcSkillSet(Global.param.user.user_tank_list[tid].user_engine_id_list);
			chara.TankEtcSkillSet(Global.param.user.user_tank_list[tid].user_accessory_id_list);
			chara.TankOtherSkillSet();
			// Every tank gets the master part TW_99999 as a weapon stat, whether or not it already
			// has weapons. The skill details matching that part's skill_id_1 are added as skills.
			foreach (KeyValuePair<string, NR_parts_mst_tank_parts> parts in Global.param.master.mst_tank_parts_list)
			{
				if (parts.Value.tank_parts_id == "TW_99999")
				{
					AIFightEngine.WEAPON_STAT stat = new AIFightEngine.WEAPON_STAT();
					stat.setSatatus(parts.Value, 99999L, -1);
					chara.weaponStat.Add(stat);
					foreach (KeyValuePair<string, NR_parts_mst_skill_detail> detail in Global.param.master.mst_skill_detail_list)
					{
						if (detail.Value.skill_id == parts.Value.skill_id_1)
						{
							chara.skillEntry.Add(new AIFightEngine.SKILL(detail.Value.skill_detail_id, chara.index, 0, detail.Value.timing_1, detail.Value.use_condition, detail.Value.val, -1, detail.Value.skill_effect_id, AIFightEngine.get_skilleffect_turn(detail.Value.skill_effect_id), AIFightEngine.get_skilleffect_speed(detail.Value.skill_effect_id), detail.Value.target_1, detail.Value.target_2, detail.Value.target_3)
							{
								skill_id = detail.Value.skill_id
							});
						}
					}
					break;
				}
			}
			MLDebug.Action(delegate
			{
			});
			chara.selectWeapon = -1;
			if (chara.weaponStat.Count > 0)
			{
				chara.selectWeapon = 0;
			}
			foreach (AIFightEngine.WEAPON_STAT weapon in chara.weaponStat)
			{
				string nm = string.Empty;
				if (weapon.mst)
				{
					nm = Global.param.master.mst_tank_parts_list[weapon.sid].name;
				}
				else
				{
					nm = Global.param.user.user_tank_parts_list[weapon.lid].name;
				}
				MLDebug.Action(delegate
				{
				});
			}
			// The player at the same index adds a crew bonus, provided that player is active, even
			// if dead. For example, operation 5, perception 3 and lucky 2 give hit, offense and
			// defense +5, speed +8 and critical +7.
			if (AIFightEngine.playerList.Count != 0 && AIFightEngine.playerList.Count > i && AIFightEngine.playerList[i].active())
			{
				chara.param.hit += AIFightEngine.playerList[i].param.operation;
				chara.param.offense += AIFightEngine.playerList[i].param.operation;
				chara.param.defense += AIFightEngine.playerList[i].param.operation;
				chara.param.speed += AIFightEngine.playerList[i].param.perception + AIFightEngine.playerList[i].param.operation;
				chara.param.critical += AIFightEngine.playerList[i].param.operation + AIFightEngine.playerList[i].param.lucky;
			}
			MLDebug.Action(delegate
			{
			});
			MLDebug.Action(delegate
			{
				DebugParamPrint(chara.name, chara.param, chara.hp, chara.index, (int)chara.id);
			});
			return chara;
		}

		/// <summary>
		/// itemList is replaced on every call, so it ends up empty when the user owns no tools.
		/// </summary>
		public static void makeItemList()
		{
			AIFightEngine.itemList = new List<AIFightEngine.SKILL>();
			MLDebug.Action(delegate
			{
			});
			if (Global.param.user.user_tool_list.Count == 0)
			{
				return;
			}
			foreach (KeyValuePair<long, NR_parts_user_tool> tool in Global.param.user.user_tool_list)
			{
				foreach (KeyValuePair<string, NR_parts_mst_tool> mstTool in Global.param.master.mst_tool_list)
				{
					if (mstTool.Value.tool_id == tool.Value.tool_id)
					{
						// val stays 0 when the master string is empty or does not parse as an
						// integer.
						int val = 0;
						if (!string.IsNullOrEmpty(mstTool.Value.val))
						{
							int.TryParse(mstTool.Value.val, out val);
						}
						// Each owned tool adds one item, matched to the first master tool with the
						// same tool_id. The item takes its count from how many the user owns.
						AIFightEngine.itemList.Add(new AIFightEngine.SKILL
						{
							sid = tool.Value.tool_id,
							type = mstTool.Value.type,
							count = tool.Value.num,
							val = val,
							effect_id = mstTool.Value.tool_effect_id,
							target_1 = mstTool.Value.target_1,
							target_2 = mstTool.Value.target_2
						});
						break;
					}
				}
			}
		}

		/// <summary>
		/// pt chooses whether players, enemies or both go into the list. A riding player is
		/// represented by the tankList entry at the same position.
		/// </summary>
		public static List<AIFightEngine.SPEED_AI> speed_calc(AIFightEngine.UNIT_TYPE pt)
		{
			List<AIFightEngine.SPEED_AI> list = new List<AIFightEngine.SPEED_AI>();
			int sp_dop = 0;
			if (pt == AIFightEngine.UNIT_TYPE.ALL || pt == AIFightEngine.UNIT_TYPE.PLAYER)
			{
				int playerIndex = 0;
				foreach (AIFightEngine.CHARADATA_AI player in AIFightEngine.playerList)
				{
					if (player.active() && !player.dead)
					{
						if (!player.ride)
						{
							AIFightEngine.UNIT_TYPE unitType = AIFightEngine.UNIT_TYPE.PLAYER;
							sp_dop = 0;
							List<AIFightEngine.SKILL> skills = AIFightEngine.skill_search_id(player.skillEntry, "firstmove_higher");
							// Only the first firstmove_higher skill is rolled. With val 30, a
							// random value of 0.2 is below 0.3, so 25000 is added to speed.
							if (skills.Count != 0 && AIFightEngine.randValue("firstmove_higher", skills[0].count) < skills[0].val / 100f)
							{
								MLDebug.Action(delegate
								{
								});
								sp_dop = 25000;
							}
							if (player.enemy_id == "ANIMAL")
							{
								unitType = AIFightEngine.UNIT_TYPE.ANIMAL;
							}
							list.Add(new AIFightEngine.SPEED_AI(unitType, player.index, player.param.speed + sp_dop + player.statAddSub.speed + player.statEnemy.speed));
							MLDebug.Action(delegate
							{
							});
						}
						else
						{
							// sp_dop is reset here as well, so a bonus rolled for an earlier
							// player does not carry over to the tank.
							sp_dop = 0;
							list.Add(new AIFightEngine.SPEED_AI(AIFightEngine.UNIT_TYPE.TANK, AIFightEngine.tankList[playerIndex].index, AIFightEngine.tankList[playerIndex].param.speed + sp_dop + AIFightEngine.tankList[playerIndex].statAddSub.speed + AIFightEngine.tankList[playerIndex].statEnemy.speed));
							MLDebug.Action(delegate
							{
							});
						}
					}
					// The counter advances for every entry, including inactive or dead ones, to
					// keep it aligned with tankList positions.
					playerIndex++;
				}
			}
			if (pt == AIFightEngine.UNIT_TYPE.ALL || pt == AIFightEngine.UNIT_TYPE.ENEMY)
			{
				foreach (AIFightEngine.CHARADATA_AI enemy in AIFightEngine.enemyList)
				{
					if (enemy.active() && !enemy.dead)
					{
						list.Add(new AIFightEngine.SPEED_AI(AIFightEngine.UNIT_TYPE.ENEMY, enemy.index, enemy.param.speed + enemy.statAddSub.speed + enemy.statEnemy.speed));
						MLDebug.Action(delegate
						{
						});
					}
				}
			}
			// In the tutorial, units keep insertion order: players and tanks first, then enemies.
			if (!AIFightEngine.tutorial)
			{
				list.Sort((AIFightEngine.SPEED_AI a, AIFightEngine.SPEED_AI b) => b.speed - a.speed);
			}
			MLDebug.Action(delegate
			{
				int count = 0;
				foreach (AIFightEngine.SPEED_AI entry in list)
				{
					count++;
				}
			});
			// attackOrder is cleared for all active units, even those on the side pt excluded.
			// Positions in the list are then written back as attackOrder.
			foreach (AIFightEngine.CHARADATA_AI player in AIFightEngine.playerList)
			{
				if (player.active())
				{
					player.attackOrder = 0;
				}
			}
			foreach (AIFightEngine.CHARADATA_AI enemy in AIFightEngine.enemyList)
			{
				if (enemy.active())
				{
					enemy.attackOrder = 0;
				}
			}
			int order = 0;
			foreach (AIFightEngine.SPEED_AI entry in list)
			{
				// An index below 10 addresses playerList, and a tank entry writes onto the player
				// slot with the tank's index. An index of 12 addresses enemyList[2].
				if (entry.index < 10)
				{
					AIFightEngine.playerList[entry.index].attackOrder = order;
				}
				else
				{
					AIFightEngine.enemyList[entry.index - 10].attackOrder = order;
				}
				order++;
			}
			return list;
		}

		/// <summary>
		/// Returns the first slot, in an area whose size and place match the master enemy, that
		/// holds no active enemy, or -1 if none is free. Area entry values are enemyList indices
		/// with no offset.
		/// </summary>
		public static int enemyGetFreeArea(string enemy_id)
		{
			int size = Global.param.master.mst_enemy_list[enemy_id].size;
			int place = Global.param.master.mst_enemy_list[enemy_id].place;
			foreach (AIFightEngine.AREA area in AIFightEngine.enemyArea)
			{
				if (area.size == size && area.place == place)
				{
					foreach (int slot in area.entry)
					{
						if (!AIFightEngine.enemyList[slot].active())
						{
							return slot;
						}
					}
				}
			}
			return -1;
		}

		/// <summary>
		/// Looks up the group by area_id, creating it with id as its first entry if absent. Unlike
		/// enemyGroupAdd, id is stored as given. Returns the group's position in enemyGroup.
		/// </summary>
		public static int enemyGetGroup(int group_id, int id)
		{
			int index = AIFightEngine.enemyGroup.FindIndex((AIFightEngine.GROUP i) => i.area_id == group_id);
			if (index == -1)
			{
				AIFightEngine.GROUP group = new AIFightEngine.GROUP();
				group.area_id = group_id;
				group.entry.Add(id);
				AIFightEngine.enemyGroup.Add(group);
				// With no earlier match, this finds the group just appended.
				return AIFightEngine.enemyGroup.FindIndex((AIFightEngine.GROUP i) => i.area_id == group_id);
			}
			AIFightEngine.enemyGroup[index].entry.Add(id);
			return index;
		}

		/// <summary>
		/// group_id is a position in enemyGroup here, not an area_id. An id of 10 or more is
		/// converted to an enemyList index, so 13 becomes 3. Duplicate ids are not prevented.
		/// </summary>
		public static void enemyGroupAdd(int group_id, int id)
		{
			int item = id;
			if (item >= 10)
			{
				item -= 10;
			}
			AIFightEngine.enemyGroup[group_id].entry.Add(item);
		}

		/// <summary>
		/// Uses the same id conversion as enemyGroupAdd, and List.Remove drops only the first
		/// matching entry.
		/// </summary>
		public static void enemyGroupRemove(int group_id, int id)
		{
			int item = id;
			if (item >= 10)
			{
				item -= 10;
			}
			AIFightEngine.enemyGroup[group_id].entry.Remove(item);
		}
	}
}
