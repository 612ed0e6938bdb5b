/*
 * Resolves one action by unit at against unit df. Party units (TANK, PLAYER) use a tank shell,
 * item or skill pattern, and enemy or animal units use a battle action. Many of these patterns
 * finish the action themselves (heals, cures, buffs, escapes, hiding) and return. Attack patterns
 * instead set modifiers such as a forcing percentage, fixed damage, an attribute, or certain-hit
 * and kill flags. A hit roll, critical rolls, an offense-versus-defense formula and skills on both
 * sides then produce damage, which is applied to df with death, splitting and status-ailment
 * handling. Results are appended to logList as entries, and engine fields for provoke, cover,
 * escape and tutorial state are read and written along the way.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Battle2AI
{
	public partial class AIFightEngine
	{
		/// <summary>
		/// playerList and tankList are paired by index, so df.index is used throughout to move
		/// between a character and its tank. Indexes below 10 are treated as the party side by the
		/// skill lookups in the damage step. Unless a case returns, both the party branch and the
		/// enemy branch fall through to the shared damage step at the end.
		/// </summary>
		public static void battleCalc(CHARADATA_AI at, CHARADATA_AI df)
		{
			// p is reused three times: first as the hit chance, then as the critical chance, and
			// finally as the damage amount that is subtracted from df.hp.
			float p;
			// critical is either 1 or 2. It multiplies the damage, and the damage log stores
			// critical - 1 as its critical flag.
			float critical = 1f;
			// act_basic_id is the divisor in the damage formula. Each side's stat is added to the
			// other side's at one tenth weight.
			float act_basic_id = 10;

			// skill holds the result of each skill lookup. It is reassigned many times, so only
			// the latest search is valid at any point.
			List<SKILL> skill = new List<SKILL>();

			MLDebug.Action(() =>
			{
			});

			MLDebug.Action(() =>
			{
				DebugParamPrint(at.name + "at param :", at.param, at.hp, at.index, (int)at.id);
				DebugParamPrint(at.name + "at cparam:", at.cparam, at.hp, at.index, (int)at.id);

				DebugParamPrint(df.name + "df param :", df.param, df.hp, df.index, (int)df.id);
				DebugParamPrint(df.name + "df cparam:", df.cparam, df.hp, df.index, (int)df.id);
			});

			// The enemy branch replaces act with the action picked through selectBattle. Party
			// attacks keep this entry, and its attribute_type is read only on the enemy path of
			// the attribute step.
			NR_parts_mst_battle_action act = Global.param.master.mst_battle_action_list["ACT_G_0000"];
			// If attackChk is false, the hit roll still runs but the offense formula is skipped,
			// so base damage stays 0. Fixed damage, kill flags and queued ailments can still take
			// effect.
			bool attackChk = true;
			// atkFlag forces the hit chance to 1. deathFlag later replaces the damage with df's
			// current hp.
			bool atkFlag = false;
			bool deathFlag = false;
			// dmgForcing is a percentage applied to the summed damage, and 0 means no scaling. For
			// example, 150 turns 44 into 66.
			int dmgForcing = 0;
			// Ailment ids queued here are applied to df after a successful hit, each after its own
			// resistance roll. They are applied only while at is still alive.
			List<string> battleAbnormal = new List<string>();
			// correctAttr is the attribute id passed to attr_ofs together with correctValue for
			// party attacks. 0 skips that call.
			int correctAttr = 0;
			int correctValue = 100;
			// missFlag forces the hit chance to 0. It is checked after atkFlag, so when both are
			// set the miss wins.
			bool missFlag = false;
			// -1 means unset. beastDmg replaces the offense value in the formula, and beastHp is
			// added to the damage after fixed damage and forcing are applied.
			int beastDmg = -1;
			int beastHp = -1;
			// damageMull multiplies the rounded base damage. Skills set it to 1 + val/100, so a
			// val of 30 gives 1.3.
			float damageMull = 1;
			// -1 means no fixed damage. 0 is a valid fixed amount and makes the hit deal nothing.
			int fixDamage = -1;

// 攻撃側処理-----------------------------------------------------------------
//
			if (at.memberType == UNIT_TYPE.TANK || at.memberType == UNIT_TYPE.PLAYER)
			{
				// sd stays a freshly constructed SKILL when a tank shell is not found. The pattern
				// cases then read the val of that new object.
				SKILL sd = new SKILL();
				// An empty pattern_id means a plain attack. Only the ATTACK entry in the else
				// branch is logged, and the damage step follows.
				if (at.pattern_id != string.Empty)
				{
					MLDebug.Action(() =>
					{
					});

					// The bid value picks where sd comes from: 5 reads shellEntry or the master
					// shell list, 4 reads itemList, and 2 reads the unit's skillEntry. These are
					// separate if blocks, and at.bid is not changed, so only one of them runs.
					if (at.bid == 5)
					{
						// bwk indexes shellEntry. A bwk of -1 means the shell is looked up in the
						// master shell list, taking the first entry whose item_id equals
						// at.battle_id.
						if (at.bwk != -1)
						{
							sd = at.shellEntry[at.bwk];
						} 
						else
						{
							foreach (var data in Global.param.master.mst_tank_shell_list)
							{
								if (data.Value.item_id == at.battle_id)
								{
									int val = 0;
									if (data.Value.val != null)
									{
										// int.Parse throws on a non-numeric val. A null val leaves
										// the count at 0.
										val = int.Parse(data.Value.val);
									}

									// The built SKILL fills sid, pid, count, effect_id and
									// target_1 from the master entry. The loop breaks on the first
									// match.
									sd = new SKILL();
									sd.sid = data.Key;
									sd.pid = at.index;
									sd.count = val;
									sd.effect_id = data.Value.tank_shell_effect_id;
									sd.target_1 = data.Value.attack_target_type;

									break;
								}
							}
						}


						// This entry is logged before the pattern switch, so the ATTACK entry
						// always precedes any effect of the shell.
						logList.Add(new LOG_LIST { unit_id = at.index, param = LP.ATTACK, p1 = at.selectWeapon, p2 = (int)at.bid, p3 = at.bwk });

						// Each atk_main pattern scales damage through dmgForcing, and the
						// attribute variants also set correctAttr so that attr_ofs applies that
						// attribute at correctValue 100. None of these cases return, so the damage
						// step always follows, and a pattern not listed here attacks unmodified.
						switch (at.pattern_id)
						{
							case "atk_main": // メイン攻撃倍率上昇
								MLDebug.Action(() =>
								{
								});

								dmgForcing = sd.val;
								break;

							case "atk_main_grp": // メイン攻撃・全体マス倍率上昇
								MLDebug.Action(() =>
								{
								});

								dmgForcing = sd.val;
								break;

							case "atk_main_dmg_fire": // メイン攻撃・火属性倍率上昇
								MLDebug.Action(() =>
								{
								});

								correctAttr = 2;
								dmgForcing = sd.val;
								break;

							case "atk_main_dmg_cold": // メイン攻撃・冷気属性倍率上昇
								MLDebug.Action(() =>
								{
								});

								correctAttr = 3;
								dmgForcing = sd.val;
								break;

							case "atk_main_dmg_electric": // メイン攻撃・電気属性倍率上昇
								MLDebug.Action(() =>
								{
								});

								correctAttr = 4;
								dmgForcing = sd.val;
								break;

							case "atk_main_dmg_sonic": // メイン攻撃・音響属性倍率上昇
								MLDebug.Action(() =>
								{
								});

								correctAttr = 6;
								dmgForcing = sd.val;
								break;

							case "atk_main_dmg_laser": // メイン攻撃・レーザー属性倍率上昇
								MLDebug.Action(() =>
								{
								});

								correctAttr = 5;
								dmgForcing = sd.val;
								break;

							case "atk_main_dmg_air": // メイン攻撃・空属性倍率上昇
								MLDebug.Action(() =>
								{
								});

								correctAttr = 7;
								dmgForcing = sd.val;
								break;

							case "atk_main_dmg_water": // メイン攻撃・水属性倍率上昇
								MLDebug.Action(() =>
								{
								});

								correctAttr = 8;
								dmgForcing = sd.val;
								break;

							case "atk_main_exdmg_vehicle": // メイン攻撃・車輛特攻
								MLDebug.Action(() =>
								{
								});

								// The scaling applies only against vehicle-class targets. Any
								// other target takes an ordinary hit with no forcing.
								if (df.character_class == (int)CTYPE_ID.VEHICLE)
								{
									dmgForcing = sd.val;
								}
								break;

							case "atk_main_nw": // メイン攻撃・NW
								MLDebug.Action(() =>
								{
								});

								// Against a non-WANTED target the hit is certain and the damage
								// equals df's remaining hp. A WANTED target takes an ordinary,
								// unforced hit instead.
								if (df.character_class != (int)CTYPE_ID.WANTED)
								{
									atkFlag = true;
									deathFlag = true;
								}
								break;

							case "atk_down_speed":
								MLDebug.Action(() =>
								{
								});

								// Subtracts a percentage of current speed. Values are cast to int,
								// so fractions are dropped.
								df.statAddSub.speed -= (int)(df.cparam.speed * (sd.val / 100f));
								// skill_calc follows every stat write in this method, and the same
								// pairing is kept here after statAddSub changes.
								df.skill_calc();
								break;
						}
					}

					// For items, the recovery, cure, resistance, escape and unknown patterns all
					// return before the damage step. Only the atk_ and atk_kill patterns break out
					// to it.
					if (at.bid == 4)
					{
						// bwk indexes the engine's shared itemList, not an entry list on the unit.
						sd = itemList[at.bwk];

						logList.Add(new LOG_LIST { unit_id = at.index, param = LP.ATTACK, p1 = at.selectWeapon, p2 = (int)at.bid, p3 = at.bwk });

						// Every recovery and cure item returns before the damage step. Only the
						// atk_ patterns fall through to damage.
						switch (at.pattern_id)
						{
							case "recover_hp":
								MLDebug.Action(() =>
								{
								});

								// A target_2 of 1 heals just the chosen target. Any other value
								// heals each active, living character in playerList.
								if (sd.target_2 == 1)
								{
									// A tank target is redirected to the character at the same
									// index, so hp items always restore the character. The tank's
									// hp is raised by the recover_sp patterns.
									if (df.memberType == UNIT_TYPE.TANK)
									{
										df = playerList[df.index];
									}
									// A dead character gains nothing, but the RECOVERY entry below
									// is logged either way.
									if (df.dead == false)
									{
										df.hp += sd.val;
									}
									// The clamp holds hp at hp_max. For example, hp 90 with max
									// 100 and val 30 gives 120, which is clamped to 100.
									if (df.hp > df.hp_max)
									{
										df.hp = df.hp_max;
									}
									logList.Add(new LOG_LIST { unit_id = df.index, param = LP.RECOVERY });
								} else
								{
									// Inactive or dead members are skipped and get no log entry.
									foreach (CHARADATA_AI X in playerList)
									{
										if (X.active() && X.dead == false)
										{
											X.hp += sd.val;
											if (X.hp > X.hp_max)
											{
												X.hp = X.hp_max;
											}
											logList.Add(new LOG_LIST { unit_id = X.index, param = LP.RECOVERY });
										}
									}
								}
								return;

							case "recover_hp_max":
								MLDebug.Action(() =>
								{
								});

								if (df.memberType == UNIT_TYPE.TANK)
								{
									df = playerList[df.index];
								}
								if (df.dead == false)
								{
									df.hp = df.hp_max;
								}
								logList.Add(new LOG_LIST { unit_id = df.index, param = LP.RECOVERY });
								return;

							case "regain_skill_count_max":
								MLDebug.Action(() =>
								{
								});

								if (df.memberType == UNIT_TYPE.TANK)
								{
									df = playerList[df.index];
								}
								if (df.dead == false)
								{
									// Every skill of the character is refilled to its cmax. The
									// RECOVERY entry with p1 1 marks a skill refill, as opposed to
									// an hp heal.
									foreach (SKILL X in df.skillEntry)
									{
										X.count = X.cmax;
									}
								}
								logList.Add(new LOG_LIST { unit_id = df.index, param = LP.RECOVERY, p1 = 1 });
								return;

							case "full_hp_skill_count_max":
								MLDebug.Action(() =>
								{
								});

								// This pattern needs no target. Each active, living character gets
								// full hp and full skill counts, with separate hp and skill
								// RECOVERY entries.
								foreach (CHARADATA_AI X in playerList)
								{
									if (X.active() && X.dead == false)
									{
										X.hp = X.hp_max;
										logList.Add(new LOG_LIST { unit_id = X.index, param = LP.RECOVERY });
										foreach (SKILL dd in X.skillEntry)
										{
											dd.count = dd.cmax;
										}
										logList.Add(new LOG_LIST { unit_id = X.index, param = LP.RECOVERY, p1 = 1 });
									}
								}
								return;

							case "resurrect_hp_max":
								MLDebug.Action(() =>
								{
								});

								if (df.memberType == UNIT_TYPE.TANK)
								{
									df = playerList[df.index];
								}
								// Revival needs lp > 0, and lp is decremented each time a party
								// unit dies in the hp step below. A revived unit returns at full
								// hp with its ailments cleared. With lp at 0, a RESURECT entry
								// with p1 -1 is logged instead.
								if (df.active() && df.dead == true)
								{
									if (df.lp > 0)
									{
										df.hp = df.hp_max;
										df.dead = false;
										df.bAbnr_state = new List<ABNORMAL>();
										logList.Add(new LOG_LIST { unit_id = df.index, param = LP.RESURECT });
									} else
									{
										logList.Add(new LOG_LIST { unit_id = df.index, param = LP.RESURECT, p1 = -1 });
									}
								}
								return;

							case "cure_poison":
								MLDebug.Action(() =>
								{
								});

								if (df.memberType == UNIT_TYPE.TANK)
								{
									df = playerList[df.index];
								}
								// abnrCheck guards abnrRemove, so removal runs only when the
								// ailment is present on an active, living target.
								if (df.active() && df.dead == false && abnrCheck(df, ABNORMAL_ID.POISON))
								{
									abnrRemove(df, ABNORMAL_ID.POISON);
								}
								return;

							case "cure_acid":
								MLDebug.Action(() =>
								{
								});

								if (df.active() && df.dead == false && abnrCheck(df, ABNORMAL_ID.ACID))
								{
									abnrRemove(df, ABNORMAL_ID.ACID);
								}
								return;

							case "cure_paralysis":
								MLDebug.Action(() =>
								{
								});

								if (df.memberType == UNIT_TYPE.TANK)
								{
									df = playerList[df.index];
								}
								if (df.active() && df.dead == false && abnrCheck(df, ABNORMAL_ID.PARALYSIS))
								{
									abnrRemove(df, ABNORMAL_ID.PARALYSIS);
								}
								return;

							case "cure_sleep":
								MLDebug.Action(() =>
								{
								});

								if (df.memberType == UNIT_TYPE.TANK)
								{
									df = playerList[df.index];
								}
								if (df.active() && df.dead == false && abnrCheck(df, ABNORMAL_ID.SLEEP))
								{
									abnrRemove(df, ABNORMAL_ID.SLEEP);
								}
								return;

							case "cure_confuse":
								MLDebug.Action(() =>
								{
								});

								if (df.memberType == UNIT_TYPE.TANK)
								{
									df = playerList[df.index];
								}
								if (df.active() && df.dead == false && abnrCheck(df, ABNORMAL_ID.CONFUSE))
								{
									abnrRemove(df, ABNORMAL_ID.CONFUSE);
								}
								return;

							case "cure_burn":
								MLDebug.Action(() =>
								{
								});

								// A target_2 of 1 cures one target. Otherwise slots 0 to 3 of both
								// playerList and tankList are cured, so both lists must hold at
								// least four entries.
								if (sd.target_2 == 1)
								{
									if (df.active() && df.dead == false && abnrCheck(df, ABNORMAL_ID.BURN))
									{
										abnrRemove(df, ABNORMAL_ID.BURN);
									}
								} else
								{
									for (int i = 0; i < 4; i++)
									{
										if (playerList[i].active() && playerList[i].dead == false && abnrCheck(playerList[i], ABNORMAL_ID.BURN))
										{
											abnrRemove(playerList[i], ABNORMAL_ID.BURN);
										}
										if (tankList[i].active() && tankList[i].dead == false && abnrCheck(tankList[i], ABNORMAL_ID.BURN))
										{
											abnrRemove(tankList[i], ABNORMAL_ID.BURN);
										}
									}
								}
								return;

							case "cure_frost":
								MLDebug.Action(() =>
								{
								});

								if (sd.target_2 == 1)
								{
									if (abnrCheck(df, ABNORMAL_ID.FROST))
									{
										abnrRemove(df, ABNORMAL_ID.FROST);
									}
								} else
								{
									for (int i = 0; i < 4; i++)
									{
										if (playerList[i].active() && playerList[i].dead == false && abnrCheck(playerList[i], ABNORMAL_ID.FROST))
										{
											abnrRemove(playerList[i], ABNORMAL_ID.FROST);
										}
										if (tankList[i].active() && tankList[i].dead == false && abnrCheck(tankList[i], ABNORMAL_ID.FROST))
										{
											abnrRemove(tankList[i], ABNORMAL_ID.FROST);
										}
									}
								}
								return;

							case "cure_gas":
								MLDebug.Action(() =>
								{
								});

								// Each of the five gas ailments is checked and removed separately.
								// The group path does the same for every active, living character
								// and tank in slots 0 to 3.
								if (sd.target_2 == 1)
								{
									if (abnrCheck(df, ABNORMAL_ID.GAS_CONFUSE))
									{
										abnrRemove(df, ABNORMAL_ID.GAS_CONFUSE);
									}
									if (abnrCheck(df, ABNORMAL_ID.GAS_DETH))
									{
										abnrRemove(df, ABNORMAL_ID.GAS_DETH);
									}
									if (abnrCheck(df, ABNORMAL_ID.GAS_PALSY))
									{
										abnrRemove(df, ABNORMAL_ID.GAS_PALSY);
									}
									if (abnrCheck(df, ABNORMAL_ID.GAS_POISON))
									{
										abnrRemove(df, ABNORMAL_ID.GAS_POISON);
									}
									if (abnrCheck(df, ABNORMAL_ID.GAS_SLEEP))
									{
										abnrRemove(df, ABNORMAL_ID.GAS_SLEEP);
									}
								} else
								{
									for (int i = 0; i < 4; i++)
									{
										if (playerList[i].active() && playerList[i].dead == false)
										{
											if (abnrCheck(playerList[i], ABNORMAL_ID.GAS_CONFUSE))
											{
												abnrRemove(playerList[i], ABNORMAL_ID.GAS_CONFUSE);
											}
											if (abnrCheck(playerList[i], ABNORMAL_ID.GAS_DETH))
											{
												abnrRemove(playerList[i], ABNORMAL_ID.GAS_DETH);
											}
											if (abnrCheck(playerList[i], ABNORMAL_ID.GAS_PALSY))
											{
												abnrRemove(playerList[i], ABNORMAL_ID.GAS_PALSY);
											}
											if (abnrCheck(playerList[i], ABNORMAL_ID.GAS_POISON))
											{
												abnrRemove(playerList[i], ABNORMAL_ID.GAS_POISON);
											}
											if (abnrCheck(playerList[i], ABNORMAL_ID.GAS_SLEEP))
											{
												abnrRemove(playerList[i], ABNORMAL_ID.GAS_SLEEP);
											}
										}
										if (tankList[i].active() && tankList[i].dead == false)
										{
											if (abnrCheck(tankList[i], ABNORMAL_ID.GAS_CONFUSE))
											{
												abnrRemove(tankList[i], ABNORMAL_ID.GAS_CONFUSE);
											}
											if (abnrCheck(tankList[i], ABNORMAL_ID.GAS_DETH))
											{
												abnrRemove(tankList[i], ABNORMAL_ID.GAS_DETH);
											}
											if (abnrCheck(tankList[i], ABNORMAL_ID.GAS_PALSY))
											{
												abnrRemove(tankList[i], ABNORMAL_ID.GAS_PALSY);
											}
											if (abnrCheck(tankList[i], ABNORMAL_ID.GAS_POISON))
											{
												abnrRemove(tankList[i], ABNORMAL_ID.GAS_POISON);
											}
											if (abnrCheck(tankList[i], ABNORMAL_ID.GAS_SLEEP))
											{
												abnrRemove(tankList[i], ABNORMAL_ID.GAS_SLEEP);
											}
										}
									}
								}
								return;

							case "cure_poison_oxide_paralysis":
								MLDebug.Action(() =>
								{
								});

								// One item removes poison, acid and paralysis from the character
								// at df's index. Each ailment is removed only if present.
								if (df.memberType == UNIT_TYPE.TANK)
								{
									df = playerList[df.index];
								}
								if (abnrCheck(df, ABNORMAL_ID.POISON))
								{
									abnrRemove(df, ABNORMAL_ID.POISON);
								}
								if (abnrCheck(df, ABNORMAL_ID.ACID))
								{
									abnrRemove(df, ABNORMAL_ID.ACID);
								}
								if (abnrCheck(df, ABNORMAL_ID.PARALYSIS))
								{
									abnrRemove(df, ABNORMAL_ID.PARALYSIS);
								}
								return;

							// fixDamage replaces the summed and scaled damage, so the hit deals
							// sd.val unless a kill flag or skip_target overrides it later. The
							// attribute still feeds attr_ofs, but its multiplier is overwritten.
							case "atk_fixdmg_normal":
								MLDebug.Action(() =>
								{
								});

								correctAttr = 1;
								fixDamage = sd.val;
								break;

							// The damage is fixed at the attacker's offense2 stat instead of the
							// formula result.
							case "atk_dmg_normal":
								MLDebug.Action(() =>
								{
								});

								correctAttr = 1;
								fixDamage = at.param.offense2;
								break;

							// fixDamage 0 makes the hit deal no damage. The ailment id is queued
							// for the resistance roll that runs after a successful hit.
							case "atk_burn":
								MLDebug.Action(() =>
								{
								});

								fixDamage = 0;
								battleAbnormal.Add("bdst_0005");
								break;

							case "atk_dmg_normal_burn":
								MLDebug.Action(() =>
								{
								});

								correctAttr = 1;
								fixDamage = at.param.offense2;
								battleAbnormal.Add("bdst_0005");
								break;

							case "atk_frost":
								MLDebug.Action(() =>
								{
								});

								fixDamage = 0;
								battleAbnormal.Add("bdst_0006");
								break;

							case "atk_dmg_normal_frost":
								MLDebug.Action(() =>
								{
								});

								correctAttr = 1;
								fixDamage = at.param.offense2;
								battleAbnormal.Add("bdst_0006");
								break;

							case "atk_dmg_sonic":
								MLDebug.Action(() =>
								{
								});

								fixDamage = at.param.offense2;
								correctAttr = 6;
								break;

							case "atk_dmg_air":
								MLDebug.Action(() =>
								{
								});

								fixDamage = at.param.offense2;
								correctAttr = 7;
								break;

							case "atk_dmg_water":
								MLDebug.Action(() =>
								{
								});

								fixDamage = at.param.offense2;
								correctAttr = 8;
								break;

							// The damage will equal df's current hp. Unlike atk_main_nw, the hit
							// chance is still rolled.
							case "atk_kill":
								MLDebug.Action(() =>
								{
								});

								deathFlag = true;
								break;

							case "up_sprecovery_base_repair":
								MLDebug.Action(() =>
								{
								});

								// Tank repair adds a percentage of max HP and then ends the
								// action.
								if (df.active() && df.memberType == UNIT_TYPE.TANK)
								{
									// This heal is not rounded. For example, val 10 on hp_max 250
									// adds 25, whereas recover_sp_base_repair below rounds its 5
									// percent.
									df.hp += (df.hp_max * (sd.val / 100f));
									if (df.hp > df.hp_max)
									{
										df.hp = df.hp_max;
									}
									logList.Add(new LOG_LIST { unit_id = df.index, param = LP.RECOVERY, p2 = 1 });
								}
								return;

							case "recover_sp":
								MLDebug.Action(() =>
								{
								});

								// A character target is redirected to the tank at the same index,
								// so these patterns change the tank's hp, not the character's.
								if (df.memberType == UNIT_TYPE.PLAYER)
								{
									df = tankList[df.index];
								}
								if (df.active() && df.dead == false)
								{
									df.hp += sd.val;
									if (df.hp > df.hp_max)
									{
										df.hp = df.hp_max;
									}
									logList.Add(new LOG_LIST { unit_id = df.index, param = LP.RECOVERY, p2 = 1 });
								}
								return;

							case "recover_sp_max":
								MLDebug.Action(() =>
								{
								});

								if (df.memberType == UNIT_TYPE.PLAYER)
								{
									df = tankList[df.index];
								}
								if (df.active() && df.dead == false)
								{
									df.hp = df.hp_max;
									logList.Add(new LOG_LIST { unit_id = df.index, param = LP.RECOVERY, p2 = 1 });
								}
								return;

							case "resurrect_sp_fix":
								MLDebug.Action(() =>
								{
								});

								if (df.memberType == UNIT_TYPE.PLAYER)
								{
									df = tankList[df.index];
								}
								// A tank revival needs lp > 0 and returns the tank at 1 hp with
								// its ailments cleared. Two entries are logged: the revival (p1 1)
								// and a tank RECOVERY (p2 1).
								if (df.active() && df.dead == true)
								{
									if (df.lp > 0)
									{
										df.dead = false;
										df.hp = 1;
										df.bAbnr_state = new List<ABNORMAL>();
										logList.Add(new LOG_LIST { unit_id = df.index, param = LP.RESURECT, p1 = 1 });
										logList.Add(new LOG_LIST { unit_id = df.index, param = LP.RECOVERY, p2 = 1 });
									} else
									{
										logList.Add(new LOG_LIST { unit_id = df.index, param = LP.RESURECT, p1 = -1 });
									}
								}
								return;

							case "resurrect_sp_max":
								MLDebug.Action(() =>
								{
								});

								if (df.memberType == UNIT_TYPE.PLAYER)
								{
									df = tankList[df.index];
								}
								// This path is the same as the one above, except the tank returns
								// at full hp.
								if (df.active() && df.dead == true)
								{
									if (df.lp > 0)
									{
										df.dead = false;
										df.hp = df.hp_max;
										df.bAbnr_state = new List<ABNORMAL>();
										logList.Add(new LOG_LIST { unit_id = df.index, param = LP.RESURECT, p1 = 1 });
										logList.Add(new LOG_LIST { unit_id = df.index, param = LP.RECOVERY, p2 = 1 });
									} else
									{
										logList.Add(new LOG_LIST { unit_id = df.index, param = LP.RESURECT, p1 = -1 });
									}
								}
								return;

							case "up_regist_electric":
								MLDebug.Action(() =>
								{
								});

								// The resistance is stored negated in poffs and overwrites any
								// earlier value for that attribute instead of adding to it. No log
								// entry is written.
								df.poffs.attr_electric = sd.val * -1;
								return;

							case "up_regist_fire":
								MLDebug.Action(() =>
								{
								});

								df.poffs.attr_fire = sd.val * -1;
								return;

							case "up_regist_cold":
								MLDebug.Action(() =>
								{
								});

								df.poffs.attr_cold = sd.val * -1;
								return;

							case "up_regist_sonic":
								MLDebug.Action(() =>
								{
								});

								df.poffs.attr_sonic = sd.val * -1;
								return;

							case "up_regist_laser":
								MLDebug.Action(() =>
								{
								});

								df.poffs.attr_lazer = sd.val * -1;
								return;

							case "up_escape_per":
								MLDebug.Action(() =>
								{
								});

								// escapePlayer is an engine field holding the item's val, with -1
								// meaning none is set. Before a new value is stored, other
								// playerList members lose their flag, so only at's index keeps it.
								if (escapePlayer != -1)
								{
									foreach (CHARADATA_AI A in playerList)
									{
										if (at.index != A.index)
										{
											if (A.escapePlayer)
											{
												A.escapePlayer = false;
											}
										}
									}
								}
								// The value is cleared back to -1 when the flagged character dies
								// in the hp step below.
								escapePlayer = sd.val;
								at.escapePlayer = true;
								return;

							// Any other item pattern ends the action after the ATTACK entry, with
							// no effect and no damage.
							default:
								MLDebug.Action(() =>
								{
								});
								return;
						}
					}

					// For skills, a riding unit reads the skill from its character's entries at
					// the same index, so the skill is the same whether the unit acts as itself or
					// as its tank.
					if (at.bid == 2)
					{
						if (!at.ride)
						{
							sd = at.skillEntry[at.bwk];
						} else
						{
							sd = playerList[at.index].skillEntry[at.bwk];
						}

						// The six damage-boost patterns log ATTACK with only the weapon. Every
						// other pattern also logs bid and bwk.
						switch (at.pattern_id)
						{
							case "atk_equip_weapon_sub_select_up_damage":
							case "atk_equip_weapon_main_select_up_damage":
							case "atk_equip_weapon_se_select_up_damage":
							case "atk_adddmg_diffhp":
							case "atk_weapon_combat":
							case "atk_weapon_shoot":
								logList.Add(new LOG_LIST { unit_id = at.index, param = LP.ATTACK, p1 = at.selectWeapon });
								break;

							default:
								logList.Add(new LOG_LIST { unit_id = at.index, param = LP.ATTACK, p1 = at.selectWeapon, p2 = (int)at.bid, p3 = at.bwk });
								break;
						}

						switch (at.pattern_id)
						{
							case "atk_equip_weapon_sub_select_up_damage":
								MLDebug.Action(() =>
								{
								});

								// A val of 25 gives a damageMull of 1.25, which multiplies the
								// rounded base damage from the formula.
								damageMull = (sd.val / 100f) + 1;
								logList.Add(new LOG_LIST { unit_id = at.index, param = LP.SKILL, s1 = sd.sid, p1 = 1 });
								break;

							case "atk_equip_weapon_main_select_up_damage":
								MLDebug.Action(() =>
								{
								});

								damageMull = (sd.val / 100f) + 1;
								logList.Add(new LOG_LIST { unit_id = at.index, param = LP.SKILL, s1 = sd.sid, p1 = 1 });
								break;

							case "atk_equip_weapon_se_select_up_damage":
								MLDebug.Action(() =>
								{
								});

								damageMull = (sd.val / 100f) + 1;
								logList.Add(new LOG_LIST { unit_id = at.index, param = LP.SKILL, s1 = sd.sid, p1 = 1 });
								break;

							case "guard_up_defense":
								MLDebug.Action(() =>
								{
								});

								// The first skill_calc folds defMull 2 into statFinal, so
								// defAddsub is taken as a percentage of that doubled defense. The
								// second call then applies defAddsub. For example,
								// statFinal.defense 80 with val 25 gives a defAddsub of 20.
								at.defMull = 2;
								at.skill_calc();
								at.defAddsub = (int)System.Math.Round((double)(at.statFinal.defense * (sd.val / 100f)));
								at.skill_calc();
								// The GUARD entry is logged for the character whose turn it is in
								// speedList, not for at.index.
								logList.Add(new LOG_LIST { unit_id = playerList[speedList[turnCount].index].index, param = LP.GUARD, p1 = 1 });
								return;

							case "recover_sp_base_repair":
								MLDebug.Action(() =>
								{
								});

								if (df.active() && df.dead == false && df.memberType == UNIT_TYPE.TANK)
								{
									// The heal is 5 percent of hp_max, rounded. For example,
									// hp_max 300 gives 15.
									df.hp += (int)System.Math.Round((double)(df.hp_max * 0.05f));
									if (df.hp > df.hp_max)
									{
										df.hp = df.hp_max;
									}
									logList.Add(new LOG_LIST { unit_id = at.index, param = LP.SKILL, s1 = sd.sid, p1 = 1 });
								}
								return;

							// This is the same revival as the item version, except the RESURECT
							// entry here carries no p1 1.
							case "resurrect_sp_max":
								MLDebug.Action(() =>
								{
								});

								if (df.memberType == UNIT_TYPE.PLAYER)
								{
									df = tankList[df.index];
								}
								if (df.active() && df.dead == true)
								{
									if (df.lp > 0)
									{
										df.dead = false;
										df.hp = df.hp_max;
										df.bAbnr_state = new List<ABNORMAL>();
										logList.Add(new LOG_LIST { unit_id = df.index, param = LP.RESURECT });
										logList.Add(new LOG_LIST { unit_id = df.index, param = LP.RECOVERY, p2 = 1 });
									} else
									{
										logList.Add(new LOG_LIST { unit_id = df.index, param = LP.RESURECT, p1 = -1 });
									}
								}
								return;

							case "resurrect_sp_fix":
								MLDebug.Action(() =>
								{
								});

								if (df.memberType == UNIT_TYPE.PLAYER)
								{
									df = tankList[df.index];
								}
								if (df.active() && df.dead == true)
								{
									if (df.lp > 0)
									{
										df.dead = false;
										df.hp = 1;
										df.bAbnr_state = new List<ABNORMAL>();
										logList.Add(new LOG_LIST { unit_id = df.index, param = LP.RESURECT });
									} else
									{
										logList.Add(new LOG_LIST { unit_id = df.index, param = LP.RESURECT, p1 = -1 });
									}
								}
								return;

							case "atk_dmg_electric_combat_multi":
								MLDebug.Action(() =>
								{
								});

								// These patterns apply only when the unit is not riding. A riding
								// unit skips them and attacks with its normal offense and no
								// attribute.
								if (at.ride == false)
								{
									correctAttr = 4;
									// For example, combat 40 with val 50 gives 40 + 20 = 60, which
									// is used as ofValue in place of offense.
									beastDmg = (int)System.Math.Round((double)(at.cparam.combat + at.cparam.combat * (sd.val / 100f)));
									logList.Add(new LOG_LIST { unit_id = at.index, param = LP.SKILL, s1 = sd.sid, p1 = 1 });
								}
								break;

							case "atk_dmg_fire_combat_multi":
								MLDebug.Action(() =>
								{
								});

								if (at.ride == false)
								{
									correctAttr = 2;
									beastDmg = (int)System.Math.Round((double)(at.cparam.combat + at.cparam.combat * (sd.val / 100f)));
									logList.Add(new LOG_LIST { unit_id = at.index, param = LP.SKILL, s1 = sd.sid, p1 = 1 });
								}
								break;

							case "atk_dmg_freeze_combat_multi":
								MLDebug.Action(() =>
								{
								});

								if (at.ride == false)
								{
									correctAttr = 3;
									beastDmg = (int)System.Math.Round((double)(at.cparam.combat + at.cparam.combat * (sd.val / 100f)));
									logList.Add(new LOG_LIST { unit_id = at.index, param = LP.SKILL, s1 = sd.sid, p1 = 1 });
								}
								break;

							case "atk_dmg_normal_combat_multi":
								MLDebug.Action(() =>
								{
								});

								if (at.ride == false)
								{
									correctAttr = 1;
									beastDmg = (int)System.Math.Round((double)(at.cparam.combat + at.cparam.combat * (sd.val / 100f)));
									logList.Add(new LOG_LIST { unit_id = at.index, param = LP.SKILL, s1 = sd.sid, p1 = 1 });
								}
								break;

							case "atk_kill_machine_vehicle":
								MLDebug.Action(() =>
								{
								});

								if (at.ride == false)
								{
									// Only machine- or vehicle-class targets can be killed
									// outright. Any other class turns the action into a certain
									// miss.
									if (df.character_class == (int)CTYPE_ID.MACHINE || df.character_class == (int)CTYPE_ID.VEHICLE)
									{
										// If the keyed roll is below val/100, the hit is certain
										// and the damage equals df's hp. Otherwise missFlag makes
										// the hit chance 0.
										if (randValue("atk_kill_machine_vehicle", sd.count) < (sd.val / 100f))
										{
											MLDebug.Action(() =>
											{
											});

											deathFlag = true;
											atkFlag = true;
											logList.Add(new LOG_LIST { unit_id = at.index, param = LP.SKILL, s1 = sd.sid, p1 = 1 });
										} else
										{
											MLDebug.Action(() =>
											{
											});

											missFlag = true;
										}
									} else
									{
										MLDebug.Action(() =>
										{
										});

										missFlag = true;
									}
								}
								break;

							case "down_offense_duplicate":
								MLDebug.Action(() =>
								{
								});

								if (at.ride == false)
								{
									// These debuffs subtract a rounded percentage of the base
									// param from statEnemy, so repeated uses accumulate. For
									// example, param.offense 120 with val 10 subtracts 12 each
									// time. Enemy buffs (cases 11 to 20 below) assign statEnemy
									// instead.
									df.statEnemy.offense -= (int)System.Math.Round((double)(df.param.offense * (sd.val / 100f)));
									df.skill_calc();
									logList.Add(new LOG_LIST { unit_id = at.index, param = LP.SKILL, s1 = sd.sid, p1 = 1 });
								}
								return;

							case "down_defense_duplicate":
								MLDebug.Action(() =>
								{
								});

								if (at.ride == false)
								{
									df.statEnemy.defense -= (int)System.Math.Round((double)(df.param.defense * (sd.val / 100f)));
									df.skill_calc();
									logList.Add(new LOG_LIST { unit_id = at.index, param = LP.SKILL, s1 = sd.sid, p1 = 1 });
								}
								return;

							case "down_hit_duplicate":
								MLDebug.Action(() =>
								{
								});

								if (at.ride == false)
								{
									df.statEnemy.hit -= (int)System.Math.Round((double)(df.param.hit * (sd.val / 100f)));
									df.skill_calc();
									logList.Add(new LOG_LIST { unit_id = at.index, param = LP.SKILL, s1 = sd.sid, p1 = 1 });
								}
								return;

							case "down_avoidance_duplicate":
								MLDebug.Action(() =>
								{
								});

								if (at.ride == false)
								{
									df.statEnemy.avoidance -= (int)System.Math.Round((double)(df.param.avoidance * (sd.val / 100f)));
									df.skill_calc();
									logList.Add(new LOG_LIST { unit_id = at.index, param = LP.SKILL, s1 = sd.sid, p1 = 1 });
								}
								return;

							case "down_speed_duplicate":
								MLDebug.Action(() =>
								{
								});

								if (at.ride == false)
								{
									df.statEnemy.speed -= (int)System.Math.Round((double)(df.param.speed * (sd.val / 100f)));
									df.skill_calc();
									logList.Add(new LOG_LIST { unit_id = at.index, param = LP.SKILL, s1 = sd.sid, p1 = 1 });
								}
								return;

							case "up_offense_duplicate":
								MLDebug.Action(() =>
								{
								});

								if (at.ride == false)
								{
									// The buff goes to the character and, if active, to its tank
									// at df.index. Both are scaled from df's own base param, so
									// the tank gets the same amount as the character.
									playerList[df.index].statAddSub.offense += (int)System.Math.Round((double)(df.param.offense * (sd.val / 100f)));
									playerList[df.index].statAddSub.offense2 += (int)System.Math.Round((double)(df.param.offense2 * (sd.val / 100f)));
									playerList[df.index].skill_calc();
									if (tankList[df.index].active())
									{
										tankList[df.index].statAddSub.offense += (int)System.Math.Round((double)(df.param.offense * (sd.val / 100f)));
										tankList[df.index].statAddSub.offense2 += (int)System.Math.Round((double)(df.param.offense2 * (sd.val / 100f)));
										tankList[df.index].skill_calc();
									}
									logList.Add(new LOG_LIST { unit_id = at.index, param = LP.SKILL, s1 = sd.sid, p1 = 1 });
								}
								return;

							case "up_defense_duplicate":
								MLDebug.Action(() =>
								{
								});

								if (at.ride == false)
								{
									playerList[df.index].statAddSub.defense += (int)System.Math.Round((double)(df.param.defense * (sd.val / 100f)));
									playerList[df.index].skill_calc();
									if (tankList[df.index].active())
									{
										tankList[df.index].statAddSub.defense += (int)System.Math.Round((double)(df.param.defense * (sd.val / 100f)));
										tankList[df.index].skill_calc();
									}
									logList.Add(new LOG_LIST { unit_id = at.index, param = LP.SKILL, s1 = sd.sid, p1 = 1 });
								}
								return;

							case "up_hit_duplicate":
								MLDebug.Action(() =>
								{
								});

								if (at.ride == false)
								{
									playerList[df.index].statAddSub.hit += (int)System.Math.Round((double)(df.param.hit * (sd.val / 100f)));
									playerList[df.index].statAddSub.hit2 += (int)System.Math.Round((double)(df.param.hit2 * (sd.val / 100f)));
									playerList[df.index].skill_calc();
									if (tankList[df.index].active())
									{
										tankList[df.index].statAddSub.hit += (int)System.Math.Round((double)(df.param.hit * (sd.val / 100f)));
										tankList[df.index].statAddSub.hit2 += (int)System.Math.Round((double)(df.param.hit2 * (sd.val / 100f)));
										tankList[df.index].skill_calc();
									}
									logList.Add(new LOG_LIST { unit_id = at.index, param = LP.SKILL, s1 = sd.sid, p1 = 1 });
								}
								return;

							case "up_avoidance_duplicate":
								MLDebug.Action(() =>
								{
								});

								if (at.ride == false)
								{
									playerList[df.index].statAddSub.avoidance += (int)System.Math.Round((double)(df.param.avoidance * (sd.val / 100f)));
									playerList[df.index].skill_calc();
									if (tankList[df.index].active())
									{
										tankList[df.index].statAddSub.avoidance += (int)System.Math.Round((double)(df.param.avoidance * (sd.val / 100f)));
										tankList[df.index].skill_calc();
									}
									logList.Add(new LOG_LIST { unit_id = at.index, param = LP.SKILL, s1 = sd.sid, p1 = 1 });
								}
								return;

							case "up_speed_duplicate":
								MLDebug.Action(() =>
								{
								});

								if (at.ride == false)
								{
									playerList[df.index].statAddSub.speed += (int)System.Math.Round((double)(df.param.speed * (sd.val / 100f)));
									playerList[df.index].skill_calc();
									tankList[df.index].statAddSub.speed += (int)System.Math.Round((double)(df.param.speed * (sd.val / 100f)));
									tankList[df.index].skill_calc();
									logList.Add(new LOG_LIST { unit_id = at.index, param = LP.SKILL, s1 = sd.sid, p1 = 1 });
								}
								return;

							case "provoke":
								MLDebug.Action(() =>
								{
								});

								// On each side, provoke and cover exclude each other: setting one
								// clears the other's index.
								if (at.ride == false)
								{
									if (at.memberType != UNIT_TYPE.ENEMY)
									{
										provokePlayer = at.index;
										coverPlayer = -1;
									} else
									{
										provokeEnemy = at.index;
										coverEnemy = -1;
									}
									logList.Add(new LOG_LIST { unit_id = at.index, param = LP.SKILL, s1 = sd.sid, p1 = 1 });
								}
								return;

							case "cover":
								MLDebug.Action(() =>
								{
								});

								if (at.ride == false)
								{
									if (at.memberType != UNIT_TYPE.ENEMY)
									{
										coverPlayer = at.index;
										// coverPlayerId records the protected unit's index. The
										// damage step redirects a hit on that index to
										// coverPlayer.
										coverPlayerId = df.index;
										provokePlayer = -1;
									} else
									{
										coverEnemy = at.index;
										coverEnemyId = df.index;
										provokeEnemy = -1;
									}
									logList.Add(new LOG_LIST { unit_id = at.index, param = LP.SKILL, s1 = sd.sid, p1 = 1 });
								}
								return;

							case "atk_adddmg_diffhp":
								MLDebug.Action(() =>
								{
								});

								if (at.ride == false)
								{
									// The missing hp is added to the final damage after fixed
									// damage and forcing. For example, hp_max 200 with hp 120 adds
									// 80.
									beastHp = (int)(at.hp_max - at.hp);

									logList.Add(new LOG_LIST { unit_id = at.index, param = LP.SKILL, s1 = sd.sid, p1 = 1 });
								}
								break;

							case "atk_weapon_combat":
								MLDebug.Action(() =>
								{
								});

								// If the selected weapon is not a combat weapon, the action ends
								// with only the ATTACK entry and no damage. The same holds for
								// shoot below.
								if (at.weaponStat[at.selectWeapon].kind == (int)WP_KIND.WK_COMBAT)
								{
									damageMull = (sd.val / 100f) + 1;
									logList.Add(new LOG_LIST { unit_id = at.index, param = LP.SKILL, s1 = sd.sid, p1 = 1 });
								} else
								{
									return;
								}
								break;

							case "atk_weapon_shoot":
								MLDebug.Action(() =>
								{
								});

								if (at.weaponStat[at.selectWeapon].kind == (int)WP_KIND.WK_SHOOT)
								{
									damageMull = (sd.val / 100f) + 1;
									logList.Add(new LOG_LIST { unit_id = at.index, param = LP.SKILL, s1 = sd.sid, p1 = 1 });
								} else
								{
									return;
								}
								break;

							case "skip_target":
								MLDebug.Action(() =>
								{
								});

								// On success, at.skip_target is set. While it is nonzero, damage
								// to this unit is zeroed whenever it is df in the damage step.
								if (randValue("skip_target", sd.count) < (sd.val / 100f))
								{
									at.skip_target = 1;
									logList.Add(new LOG_LIST { unit_id = at.index, param = LP.SKILL, s1 = at.battle_id, p1 = 1 });
									logList.Add(new LOG_LIST { unit_id = at.index, param = LP.HIDE, p1 = 1 });
								} else
								{
									logList.Add(new LOG_LIST { unit_id = at.index, param = LP.SKILL, s1 = at.battle_id, p1 = 1 });
									logList.Add(new LOG_LIST { unit_id = at.index, param = LP.HIDE });
								}
								return;
						}
					}
				} else
				{
					// With no pattern, the full ATTACK entry is logged and the standard damage
					// calculation runs.
					logList.Add(new LOG_LIST { unit_id = at.index, param = LP.ATTACK, p1 = at.selectWeapon, p2 = (int)at.bid, p3 = at.bwk });
				}
			}

// ここから防御側処理--------------------------------------------------------
//
			if (at.memberType == UNIT_TYPE.ENEMY || at.memberType == UNIT_TYPE.ANIMAL)
			{
				// The action comes from at's battleStat entry picked by selectBattle. Its
				// battle_action_type drives the switch below.
				act = Global.param.master.mst_battle_action_list[at.battleStat[at.selectBattle].battle_action_id];
				int cbparam = act.battle_action_type;

				MLDebug.Action(() =>
				{
				});

// メッセージ
				if (cbparam == 3 && at.memberType == UNIT_TYPE.ANIMAL)
				{
					// 何もしない　（フラフラ）
					logList.Add(new LOG_LIST { unit_id = at.index, param = LP.ATTACK });
				} else
				{
					// An animal doing type 3 logs only a bare ATTACK entry. Every other enemy or
					// animal action logs COMBAT with the chosen battle index.
					if (at.memberType == UNIT_TYPE.ENEMY || (at.memberType == UNIT_TYPE.ANIMAL && cbparam != 3))
					{
						logList.Add(new LOG_LIST { unit_id = at.index, param = LP.COMBAT, p1 = at.selectBattle });
					}
				}

				if (attackChk == true)
				{
					switch (cbparam)
					{
						case 0:// 通常攻撃
							MLDebug.Action(() =>
							{
							});

							// A plain attack goes on to the damage step.
							break;

						case 1:// 防御命令
							MLDebug.Action(() =>
							{
							});

							logList.Add(new LOG_LIST { unit_id = at.index, param = LP.GUARD });
							attackChk = false;
							return;

						case 2:// 逃げる命令
							// A nonzero success_probability is used as a percentage roll. A value
							// of 0 defers to escapeEnemy(at).
							bool esSwitch = false;
							// パーセンテージの指定のなかったら、最終HP/1500*予想ダメージ*100%
							if (act.success_probability != 0)
							{
								if (randValue() < (act.success_probability / 100f))
								{
									esSwitch = true;
								}
							} else if (escapeEnemy(at) == true)
							{
								esSwitch = true;
							}

							// 逃げ成功
							if (esSwitch == true)
							{
								MLDebug.Action(() =>
								{
								});

								logList.Add(new LOG_LIST { unit_id = at.index, param = LP.ESCAPE, p1 = 1 });
								if (at.memberType == UNIT_TYPE.ENEMY)
								{
									// An escaped enemy is recorded in killEnemy with -1 and -1f
									// where a kill records 0 and 0f. at.id is then set to 0.
									killEnemy.Add(new ENEMY_LIST(at.index, at.enemy_id, at.name, at.level, at.hp_max, at.unit_guid, 0, string.Empty, -1, -1f, at.exp));
								}
								at.id = 0;
							} else
							{// 逃げ失敗
								MLDebug.Action(() =>
								{
								});

								logList.Add(new LOG_LIST { unit_id = at.index, param = LP.ESCAPE });
							}
							return;

						case 3:// 待機
							MLDebug.Action(() =>
							{
							});

							break;

						case 4:// プレイヤーへの追撃
							MLDebug.Action(() =>
							{
							});

							break;

						case 5:// 状態異常攻撃
						// Type 5 clears attackChk, so the hit still rolls and can apply the
						// ailment but base damage stays 0. Type 6 deals normal damage and also
						// queues the ailment.
						case 6:
							battleAbnormal.Add(act.battle_abnormal_id);
							if (act.battle_action_type == 5)
							{
								attackChk = false;
							}

							break;

						case 7:// 増殖
							MLDebug.Action(() =>
							{
							});

							// effective_value becomes the dmgForcing percentage for this attack.
							dmgForcing = act.effective_value;
							break;

						case 8:// 仲間を呼ぶ
							MLDebug.Action(() =>
							{
							});

							attackChk = false;
							int spFlag = 0;
							int spRet = 0;

							// increaseMode 3 turns calling off. Otherwise the first dead slot in
							// enemyArea[df.chrArea] is overwritten with a copy of at, which keeps
							// the slot's own index and gets full hp, no ailments and 0 exp.
							if (increaseMode != 3)
							{
								foreach (int A in enemyArea[df.chrArea].entry)
								{
									if (enemyList[A].dead)
									{
										int bacIndex = enemyList[A].index;
										enemyList[A].copy(at);
										enemyList[A].index = bacIndex;
										enemyList[A].hp = enemyList[A].hp_max;
										enemyList[A].bAbnr_state = new List<ABNORMAL>();
										enemyList[A].exp = 0;

										// The copy's ACT_G_0017 limit is reset from the master
										// limit_count, with a master value of 0 stored as -1.
										int df_i = enemyList[A].battleStat.FindIndex(i => i.battle_action_id == "ACT_G_0017");

										int act_limit = Global.param.master.mst_battle_action_list["ACT_G_0017"].limit_count;
										enemyList[A].battleStat[df_i].limit_count = (act_limit != 0) ? act_limit : -1;

										enemyGroupAdd(df.groupArea, enemyList[A].index);

										spFlag = 1;
										// The log reports the slot offset by 10. spFlag and spRet
										// stay 0 when no dead slot is found.
										spRet = A + 10;
										break;
									}
								}
							}
							logList.Add(new LOG_LIST { unit_id = at.index, param = LP.INCREASE, p1 = spFlag, p2 = spRet });
							return;

						case 9:// 攻撃不可の状態
						case 10:
							MLDebug.Action(() =>
							{
							});

							attackChk = false;
							// The exclusion value is num_a plus a draw taken modulo num_b - num_a.
							// For example, num_a 2, num_b 5 and a draw of 7 give 2 + 7 % 3 = 3.
							// Equal bounds give num_a.
							int bp = Global.param.master.mst_battle_abnormal_list[act.battle_abnormal_id].num_b - Global.param.master.mst_battle_abnormal_list[act.battle_abnormal_id].num_a;
							if (bp != 0)
							{
								bp = (int)(randRange(0, 9999) % bp);
							}
							at.bAbnr_exclusion = bp + Global.param.master.mst_battle_abnormal_list[act.battle_abnormal_id].num_a;
							logList.Add(new LOG_LIST { unit_id = at.index, param = LP.EXCLUSION, p1 = 1 });
							return;

						case 11: // 命中率の上昇
							MLDebug.Action(() =>
							{
							});

							// Buffs assign statEnemy from the base param times effective_value
							// percent, replacing any earlier value. For example, param.hit 80 with
							// value 20 sets statEnemy.hit to 16.
							df.statEnemy.hit = (int)System.Math.Round((double)(df.param.hit * (act.effective_value / 100f)));
							df.skill_calc();
							logList.Add(new LOG_LIST { unit_id = df.index, param = LP.HIT, p1 = 1, p2 = 1 });

							return;
						case 12: // 攻撃力の上昇
							MLDebug.Action(() =>
							{
							});

							df.statEnemy.offense = (int)System.Math.Round((double)(df.param.offense * (act.effective_value / 100f)));
							df.skill_calc();
							logList.Add(new LOG_LIST { unit_id = df.index, param = LP.OFFENSE, p1 = 1, p2 = 1 });

							return;
						case 13: // 回避率の上昇
							MLDebug.Action(() =>
							{
							});

							df.statEnemy.avoidance = (int)System.Math.Round((double)(df.param.avoidance * (act.effective_value / 100f)));
							df.skill_calc();
							logList.Add(new LOG_LIST { unit_id = df.index, param = LP.AVOIDANCE, p1 = 1, p2 = 1 });

							return;
						case 14: // 防御力の上昇
							MLDebug.Action(() =>
							{
							});

							df.statEnemy.defense = (int)System.Math.Round((double)(df.param.defense * (act.effective_value / 100f)));
							df.skill_calc();
							logList.Add(new LOG_LIST { unit_id = df.index, param = LP.DEFENSE, p1 = 1, p2 = 1 });

							return;
						case 15: // 行動順の上昇
							MLDebug.Action(() =>
							{
							});

							df.statEnemy.speed = (int)System.Math.Round((double)(df.param.speed * (act.effective_value / 100f)));
							df.skill_calc();
							logList.Add(new LOG_LIST { unit_id = df.index, param = LP.SPEED, p1 = 1, p2 = 1 });

							return;
						case 16: // 命中率の下降
							MLDebug.Action(() =>
							{
							});

							// A debuff succeeds when randValue is below regist_status(at, df, 0)
							// and stores the amount negated. The failure entry has no p2.
							if (randValue() < regist_status(at, df, 0))
							{
								df.statEnemy.hit = (int)System.Math.Round((double)(df.param.hit * (act.effective_value / 100f))) * -1;
								df.skill_calc();
								logList.Add(new LOG_LIST { unit_id = df.index, param = LP.HIT, p2 = 1 });
							} else
							{
								logList.Add(new LOG_LIST { unit_id = df.index, param = LP.HIT });
							}
							return;
						case 17: // 攻撃力の下降
							MLDebug.Action(() =>
							{
							});

							if (randValue() < regist_status(at, df, 0))
							{
								df.statEnemy.offense = (int)System.Math.Round((double)(df.param.offense * (act.effective_value / 100f))) * -1;
								df.skill_calc();
								logList.Add(new LOG_LIST { unit_id = df.index, param = LP.OFFENSE, p2 = 1 });
							} else
							{
								logList.Add(new LOG_LIST { unit_id = df.index, param = LP.OFFENSE });
							}
							return;
						case 18: // 回避率の下降
							MLDebug.Action(() =>
							{
							});

							if (randValue() < regist_status(at, df, 0))
							{
								df.statEnemy.avoidance = (int)System.Math.Round((double)(df.param.avoidance * (act.effective_value / 100f))) * -1;
								df.skill_calc();
								logList.Add(new LOG_LIST { unit_id = df.index, param = LP.AVOIDANCE, p2 = 1 });
							} else
							{
								logList.Add(new LOG_LIST { unit_id = df.index, param = LP.AVOIDANCE });
							}
							return;
						case 19: // 防御力の下降
							MLDebug.Action(() =>
							{
							});

							if (randValue() < regist_status(at, df, 0))
							{
								df.statEnemy.defense = (int)System.Math.Round((double)(df.param.defense * (act.effective_value / 100f))) * -1;
								df.skill_calc();
								logList.Add(new LOG_LIST { unit_id = df.index, param = LP.DEFENSE, p2 = 1 });
							} else
							{
								logList.Add(new LOG_LIST { unit_id = df.index, param = LP.DEFENSE });
							}
							return;
						case 20: // 行動順の下降
							MLDebug.Action(() =>
							{
							});

							if (randValue() < regist_status(at, df, 0))
							{
								df.statEnemy.speed = (int)System.Math.Round((double)(df.param.speed * (act.effective_value / 100f))) * -1;
								df.skill_calc();
								logList.Add(new LOG_LIST { unit_id = df.index, param = LP.SPEED, p2 = 1 });
							} else
							{
								logList.Add(new LOG_LIST { unit_id = df.index, param = LP.SPEED });
							}
							return;
						case 21: // 会心率の上昇
							MLDebug.Action(() =>
							{
							});

							// Raises at's critical by a truncated percentage of cparam.critical,
							// then breaks to attack. The rolls in the damage step therefore see
							// the raised value.
							at.statAddSub.critical += (int)(at.cparam.critical * (act.effective_value / 100f));
							at.skill_calc();

							break;
						case 22: // 回復
							MLDebug.Action(() =>
							{
							});

							// Heals a percentage of hp_max with no rounding. For example, hp_max
							// 400 with value 25 adds 100. Indexes below 10 log plainly, and others
							// log with p2 2.
							at.hp += ((float)at.hp_max * (act.effective_value / 100f));
							if (at.hp > at.hp_max)
							{
								at.hp = at.hp_max;
							}
							attackChk = false;
							if (at.index < 10)
							{
								logList.Add(new LOG_LIST { unit_id = at.index, param = LP.RECOVERY });
							} else
							{
								logList.Add(new LOG_LIST { unit_id = at.index, param = LP.RECOVERY, p2 = 2 });
							}
							return;
						case 23: // プレイヤーに回復
							MLDebug.Action(() =>
							{
							});

							// With success_probability percent, a miss is logged on df and the
							// action ends. Otherwise it continues into the damage step.
							if (randValue() < act.success_probability / 100f)
							{
								logList.Add(new LOG_LIST { unit_id = df.index, param = LP.DAMAGE, p1 = -1 });
								return;
							}
							break;
						case 24:// 自爆
							MLDebug.Action(() =>
							{
							});

							// Gives a certain hit at effective_value forcing. Setting at.hp to 0
							// leads to at's death handling after damage, and that handling runs
							// only inside the successful-hit branch.
							atkFlag = true;
							dmgForcing = act.effective_value;
							at.hp = 0;
							logList.Add(new LOG_LIST { unit_id = at.index, param = LP.SUICIDEBOMB });
							break;
						case 25: // 逃走
							MLDebug.Action(() =>
							{
							});

							// The escape chance in percent is at's speed minus the fastest active,
							// living enemy's speed, with a floor of 5. For example, 30 against 20
							// gives 10 percent, and 10 against 20 gives 5.
							int enx = 0;

							foreach (CHARADATA_AI X in enemyList)
							{
								if (X.active() && X.dead == false && enx < X.cparam.speed)
								{
									enx = X.cparam.speed;
								}
							}

							enx = at.cparam.speed - enx;
							if (enx < 5)
							{
								enx = 5;
							}

							if (randValue() < enx / 100f)
							{
								MLDebug.Action(() =>
								{
								});

								logList.Add(new LOG_LIST { unit_id = at.index, param = LP.ESCAPE, p1 = 1 });
								// On success, battleEndSet is called after the ESCAPE entry is
								// logged.
								battleEndSet();
							} else
							{
								MLDebug.Action(() =>
								{
								});

								logList.Add(new LOG_LIST { unit_id = at.index, param = LP.ESCAPE });
							}
							return;
						case 26: // 穴を掘る
							// The dig succeeds on the percentage roll or whenever alwaysNyaaaan is
							// true. Each success increments at.dig.
							if (randValue() < (act.success_probability / 100f) || alwaysNyaaaan == true)
							{
								float rate = act.success_probability;
								MLDebug.Action(() =>
								{
								});

								logList.Add(new LOG_LIST { unit_id = at.index, param = LP.DIG, p1 = 1 });
								at.dig++;
							} else
							{
								float rate = act.success_probability;
								MLDebug.Action(() =>
								{
								});

								logList.Add(new LOG_LIST { unit_id = at.index, param = LP.DIG });
							}
							return;
						case 27://ダンス (行動不能)
							MLDebug.Action(() =>
							{
							});

							// The roll must be below regist_status and df.attackOrder must be at
							// least 0. Success sets attackOrder to -1 and logs APRAXIA on df.
							if (randValue() < regist_status(at, df, 0) && df.attackOrder >= 0)
							{
								df.attackOrder = -1;
								logList.Add(new LOG_LIST { unit_id = at.index, param = LP.PLAYFUL, p1 = 1, p2 = df.index });
								logList.Add(new LOG_LIST { unit_id = df.index, param = LP.APRAXIA });
							} else
							{
								logList.Add(new LOG_LIST { unit_id = at.index, param = LP.PLAYFUL, p2 = df.index });
							}
							return;
						case 28:
							// The bark succeeds when the roll exceeds regist_status, which is the
							// reverse of cases 16 to 20. It never succeeds against WANTED targets.
							// df is then removed the same way as an escaped enemy.
							float rd = randValue();
							float per = regist_status(at, df, 0);
							// Bark
							if (rd > per && df.character_class != (int)CTYPE_ID.WANTED)
							{
								MLDebug.Action(() =>
								{
								});

								logList.Add(new LOG_LIST { unit_id = at.index, param = LP.BARK, p1 = 1, p2 = df.index });
								logList.Add(new LOG_LIST { unit_id = df.index, param = LP.ESCAPE, p1 = 1 });
								if (df.memberType == UNIT_TYPE.ENEMY)
								{
									killEnemy.Add(new ENEMY_LIST(df.index, df.enemy_id, df.name, df.level, df.hp_max, df.unit_guid, 0, string.Empty, -1, -1f, df.exp));
								}
								df.id = 0;
							} else
							{
								MLDebug.Action(() =>
								{
								});

								logList.Add(new LOG_LIST { unit_id = at.index, param = LP.BARK, p2 = df.index });
							}
							return;

						case 29: //隠れる(新)
							dbgLog("隠れる(新)" + pctr());

							attackChk = false;
							// The success percentage is drawn between num_a and num_b, and the
							// hide count between num_c and num_d, using the same modulo scheme as
							// exclusion.
							int rp = Global.param.master.mst_battle_abnormal_list[act.battle_abnormal_id].num_b - Global.param.master.mst_battle_abnormal_list[act.battle_abnormal_id].num_a;
							if (rp != 0)
							{
								rp = (int)(randRange(0, 9999) % rp);
							}
							rp = rp + Global.param.master.mst_battle_abnormal_list[act.battle_abnormal_id].num_a;
							if (randValue() < rp / 100f)
							{
								int dig_hide = Global.param.master.mst_battle_abnormal_list[act.battle_abnormal_id].num_d - Global.param.master.mst_battle_abnormal_list[act.battle_abnormal_id].num_c;
								if (dig_hide != 0)
								{
									dig_hide = (int)(randRange(0, 9999) % dig_hide);
								}
								at.bHide = dig_hide + Global.param.master.mst_battle_abnormal_list[act.battle_abnormal_id].num_c;

								int n = Global.param.master.mst_battle_abnormal_list[act.battle_abnormal_id].num_a;
								int n2 = Global.param.master.mst_battle_abnormal_list[act.battle_abnormal_id].num_b;

								int n3 = Global.param.master.mst_battle_abnormal_list[act.battle_abnormal_id].num_c;
								int n4 = Global.param.master.mst_battle_abnormal_list[act.battle_abnormal_id].num_d;

								dbgLog("隠れる(新) 成功　　" + at.bHide + "回 < " + n + " " + n2 + " " + n3 + " " + n4 + " > " + pctr());

								logList.Add(new LOG_LIST { unit_id = at.index, param = LP.HIDE, p1 = 1, p2 = 1 });
							} else
							{
								logList.Add(new LOG_LIST { unit_id = at.index, param = LP.HIDE, p1 = 1 });
							}
							return;
						case 30:// 出る
							dbgLog("出る" + pctr());

							// Leaving hiding zeroes bHide so that the hit chance against this unit
							// is no longer forced to 0.
							attackChk = false;
							if (at.bHide != 0)
							{
								at.bHide = 0;
							}
							logList.Add(new LOG_LIST { unit_id = at.index, param = LP.HIDE, p2 = 1 });
							return;
						case 31://防御続行
							dbgLog("防御続行" + pctr());

							// Continuing to guard ends the action with a GUARD entry carrying p2 1
							// and no damage.
							attackChk = false;
							logList.Add(new LOG_LIST { unit_id = at.index, param = LP.GUARD, p2 = 1 });
							return;
					}
				} else
				{
					MLDebug.Action(() =>
					{
					});

					logList.Add(new LOG_LIST { unit_id = at.index, param = LP.COMBAT, p1 = -1 });
					return;
				}
			}

// ダメージ計算-------------------------------------------------------------
//
			float hit = at.cparam.hit;
			// The damage step below is shared by every action that did not return.
			float avoidance = df.cparam.avoidance;

			// The rounding makes p either 0 or 1. For example, hit 10 with avoidance 10 gives
			// 100/150 ≈ 0.67, which rounds to 1. Hit 10 with avoidance 20 gives 100/300 ≈ 0.33,
			// which rounds to 0.
			p = (float)System.Math.Round((double)((hit * hit) / ((hit * hit) + ((avoidance * avoidance) / 2))));

			// These overrides run in order: atkFlag, missFlag, the tutorial guard, then a hidden
			// df. A later override wins over an earlier one.
			if (atkFlag == true)
			{
				p = 1;
			}

			if (missFlag == true)
			{
				p = 0;
			}

			if (tutorial == true)
			{
				MLDebug.Action(() =>
				{
				});

				// In tutorial mode, a non-enemy target below 30 percent of hp_max is never hit.
				if (df.memberType != UNIT_TYPE.ENEMY && ((float)df.hp / (float)df.hp_max) < 0.3f)
				{
					p = 0;
				}
			}

			if (df.bHide != 0)
			{
				p = 0;
			}

			MLDebug.Action(() =>
			{
			});

			// The else branch at the end handles the miss by logging a DAMAGE entry with p1 -1 and
			// nothing else.
			if (randValue() < p)
			{
				// 基礎攻撃
				skill = skill_search_id(at.index, "occur_critical");
				// occur_critical is looked up on the attacker's index. A successful keyed roll
				// doubles the damage and logs the skill.
				if (skill.Count > 0 && randValue("occur_critical", skill[0].count) < skill[0].val / 100f)
				{
					MLDebug.Action(() =>
					{
					});

					critical = 2f;
					logList.Add(new LOG_LIST { unit_id = at.index, param = LP.SKILL, s1 = skill[0].sid, p1 = 1 });
				}
				// For example, critical 50 with perception 10 gives 50/10/100 = 0.05, a 5 percent
				// second chance at the same doubling. Two successes still give a multiplier of 2.
				p = (float)((float)at.cparam.critical / (float)df.cparam.perception / 100f);
				MLDebug.Action(() =>
				{
				});

				if (randValue() < p)
				{
					MLDebug.Action(() =>
					{
					});

					critical = 2f;
				}

				p = 0;
				// When attackChk is false, p stays 0 here, so only the additive skills, fixed
				// damage and kill flags below can produce damage.
				if (attackChk)
				{
					float ofValue = at.cparam.offense;
					if (beastDmg != -1)
					{
						ofValue = beastDmg;
					}

					float defValue = df.cparam.defense;
					float attrMull = 1;

					// Party units multiply attr_ofs results for each nonzero bonus attribute on
					// the selected weapon, read from the master or user list according to the mst
					// flag, then apply correctAttr. Enemies use the action's attribute_type at
					// value 100. attr_ofs receives df by ref.
					if (at.memberType != UNIT_TYPE.ENEMY)
					{
						if (at.memberType == UNIT_TYPE.TANK)
						{
							if (at.weaponStat[at.selectWeapon].mst == true)
							{
								NR_parts_mst_tank_parts partWp = Global.param.master.mst_tank_parts_list[at.weaponStat[at.selectWeapon].sid];
								if (partWp.bonus_attr_val_1 != 0)
								{
									attrMull *= attr_ofs(partWp.bonus_attr_1, at.weaponStat[at.selectWeapon].bonus_attr_val_1, ref df);
								}
								if (partWp.bonus_attr_val_2 != 0)
								{
									attrMull *= attr_ofs(partWp.bonus_attr_2, at.weaponStat[at.selectWeapon].bonus_attr_val_2, ref df);
								}
							} else
							{
								NR_parts_user_tank_parts partWp = Global.param.user.user_tank_parts_list[at.weaponStat[at.selectWeapon].lid];
								if (partWp.bonus_attr_val_1 != 0)
								{
									attrMull *= attr_ofs(partWp.bonus_attr_1, at.weaponStat[at.selectWeapon].bonus_attr_val_1, ref df);
								}
								if (partWp.bonus_attr_val_2 != 0)
								{
									attrMull *= attr_ofs(partWp.bonus_attr_2, at.weaponStat[at.selectWeapon].bonus_attr_val_2, ref df);
								}
							}
						} else
						{
							MLDebug.Action(() =>
							{
							});

							if (at.weaponStat[at.selectWeapon].mst == true)
							{
								NR_parts_mst_character_weapon partWp = Global.param.master.mst_character_weapon_list[at.weaponStat[at.selectWeapon].sid];
								if (partWp.bonus_attr_val_1 != 0)
								{
									attrMull *= attr_ofs(partWp.bonus_attr_1, at.weaponStat[at.selectWeapon].bonus_attr_val_1, ref df);
								}
								if (partWp.bonus_attr_val_2 != 0)
								{
									attrMull *= attr_ofs(partWp.bonus_attr_2, at.weaponStat[at.selectWeapon].bonus_attr_val_2, ref df);
								}
							} else
							{
								NR_parts_user_character_weapon partWp = Global.param.user.user_character_weapon_list[at.weaponStat[at.selectWeapon].lid];
								if (partWp.bonus_attr_val_1 != 0)
								{
									attrMull *= attr_ofs(partWp.bonus_attr_1, at.weaponStat[at.selectWeapon].bonus_attr_val_1, ref df);
								}
								if (partWp.bonus_attr_val_2 != 0)
								{
									attrMull *= attr_ofs(partWp.bonus_attr_2, at.weaponStat[at.selectWeapon].bonus_attr_val_2, ref df);
								}
							}
						}
						if (correctAttr != 0)
						{
							attrMull *= attr_ofs(correctAttr, correctValue, ref df);
						}
					} else
					{
						if (act.attribute_type != 0)
						{
							attrMull *= attr_ofs(act.attribute_type, 100, ref df);
						}
					}

					// For example, offense 100, defense 50 and attrMull 1 give (100+5)/(50+10) =
					// 1.75. Times 10 that is 17.5, which Math.Round's default half-to-even rule
					// turns into 18, and that is then multiplied by damageMull.
					p = (float)System.Math.Round((double)((((ofValue + (defValue / act_basic_id))) / ((defValue + (ofValue / act_basic_id)))) * (ofValue / 10f) * attrMull)) * damageMull;

					// 特殊技能・衝突ダメージ
					if (at.index < 10 && at.ride == true && at.weaponStat[at.selectWeapon].lid == 99999)
					{
						// Collision damage needs a riding party unit with weapon lid 99999 and a
						// collision_damage skill. With a 20 percent chance, at loses up to val
						// percent of its own hp_max, and that loss can kill at in the attacker
						// check below.
						skill = skill_search_effect_id(at.index, "collision_damage");
						if (skill.Count > 0)
						{
							if (randValue() < 0.2f)
							{
								int cdDamage = (int)System.Math.Round((double)((randRange(0, skill[0].val) / 100f)) * at.hp_max);
								at.hp -= cdDamage;

								logList.Add(new LOG_LIST { unit_id = at.index, param = LP.DAMAGE, p1 = cdDamage });
							}
						}
					}
				}

				// ss collects additive adjustments computed from the base p. sd is a multiplier
				// that is set only to 1 in this method.
				float ss = 0;
				float sd = 1;

				skill = new List<SKILL>();
				// Attacker-side damage skills apply only to party indexes below 10.
				if (at.index < 10)
				{
					skill = skill_search(at.index, SKILL_TURN.ST_AT_DM);
					if (skill.Count > 0)
					{
						foreach (SKILL A in skill)
						{
							// A count of -1 is unlimited, and a count of 0 skips the skill. A
							// positive count is decremented once for each skill that triggers.
							if (A.count > 0 || A.count == -1)
							{
								int cntIcr = 0;

								switch (A.effect_id)
								{
									case "up_dmg_bio":
										MLDebug.Action(() =>
										{
										});

										if (df.character_class == (int)CTYPE_ID.BIO)
										{
											// Each class bonus adds a rounded share of base p. For
											// example, val 20 on p 18 gives 3.6, which rounds to
											// 4.
											ss += (float)System.Math.Round((double)(A.val / 100f * p));
											cntIcr++;
											logList.Add(new LOG_LIST { unit_id = at.index, param = LP.SKILL, s1 = A.sid, p1 = 1 });
										}
										break;

									case "up_dmg_machine":
										MLDebug.Action(() =>
										{
										});

										if (df.character_class == (int)CTYPE_ID.MACHINE)
										{
											ss += (float)System.Math.Round((double)(A.val / 100f * p));
											cntIcr++;
											logList.Add(new LOG_LIST { unit_id = at.index, param = LP.SKILL, s1 = A.sid, p1 = 1 });
										}
										break;

									case "up_dmg_cyber":
										MLDebug.Action(() =>
										{
										});

										if (df.character_class == (int)CTYPE_ID.CYBER)
										{
											ss += (float)System.Math.Round((double)(A.val / 100f * p));
											cntIcr++;
											logList.Add(new LOG_LIST { unit_id = at.index, param = LP.SKILL, s1 = A.sid, p1 = 1 });
										}
										break;

									case "up_dmg_vehicle":
										MLDebug.Action(() =>
										{
										});

										if (df.character_class == (int)CTYPE_ID.VEHICLE)
										{
											ss += (float)System.Math.Round((double)(A.val / 100f * p));
											cntIcr++;
											logList.Add(new LOG_LIST { unit_id = at.index, param = LP.SKILL, s1 = A.sid, p1 = 1 });
										}
										break;
									case "up_dmg_unknown":
										MLDebug.Action(() =>
										{
										});

										if (df.character_class == (int)CTYPE_ID.UNKNOWN)
										{
											ss += (float)System.Math.Round((double)(A.val / 100f * p));
											cntIcr++;
											logList.Add(new LOG_LIST { unit_id = at.index, param = LP.SKILL, s1 = A.sid, p1 = 1 });
										}
										break;

									case "up_dmg_wanted":
										MLDebug.Action(() =>
										{
										});

										if (df.character_class == (int)CTYPE_ID.WANTED)
										{
											ss += (float)System.Math.Round((double)(A.val / 100f * p));
											cntIcr++;
											logList.Add(new LOG_LIST { unit_id = at.index, param = LP.SKILL, s1 = A.sid, p1 = 1 });
										}
										break;

									case "up_dmg_possky":
										MLDebug.Action(() =>
										{
										});

										// These two bonuses require an enemy target with gender 2
										// or gender 3 respectively.
										if (df.memberType == UNIT_TYPE.ENEMY && df.gender == 2)
										{
											ss += (float)System.Math.Round((double)(A.val / 100f * p));
											cntIcr++;
											logList.Add(new LOG_LIST { unit_id = at.index, param = LP.SKILL, s1 = A.sid, p1 = 1 });
										}
										break;

									case "up_dmg_posunder":
										MLDebug.Action(() =>
										{
										});

										if (df.memberType == UNIT_TYPE.ENEMY && df.gender == 3)
										{
											ss += (float)System.Math.Round((double)(A.val / 100f * p));
											cntIcr++;
											logList.Add(new LOG_LIST { unit_id = at.index, param = LP.SKILL, s1 = A.sid, p1 = 1 });
										}
										break;

									case "up_dmg_equip_weapon_target_one":
										MLDebug.Action(() =>
										{
										});

										// This bonus applies only when the unit is not riding, its
										// selected weapon is not HW_99999, and that weapon has
										// attack_target_type 1.
										if (at.weaponStat[at.selectWeapon].sid != "HW_99999" && at.ride == false && at.weaponStat[at.selectWeapon].attack_target_type == 1)
										{
											ss += (float)System.Math.Round((double)(A.val / 100f * p));
											cntIcr++;
											logList.Add(new LOG_LIST { unit_id = at.index, param = LP.SKILL, s1 = A.sid, p1 = 1 });
										}

										break;

									case "up_dmg_gloss_per":
										MLDebug.Action(() =>
										{
										});

										// This bonus and the lucky one are not scaled by damage.
										// They add val percent of the attacker's own gloss or
										// lucky stat.
										ss += (float)System.Math.Round((double)(A.val / 100f * at.cparam.gloss));
										cntIcr++;
										logList.Add(new LOG_LIST { unit_id = at.index, param = LP.SKILL, s1 = A.sid, p1 = 1 });
										break;

									case "up_dmg_luckymulti":
										MLDebug.Action(() =>
										{
										});

										ss += (float)System.Math.Round((double)(A.val / 100f * at.cparam.lucky));
										cntIcr++;
										logList.Add(new LOG_LIST { unit_id = at.index, param = LP.SKILL, s1 = A.sid, p1 = 1 });
										break;
								}

								if (cntIcr != 0 && A.count != -1)
								{
									A.count--;
								}
							}
						}
					}

					// A different, riding character holding up_dmg_operation_multi_higher adds val
					// percent of its operation param. The bonus does not apply when that character
					// is the attacker itself.
					skill = skill_player_search("up_dmg_operation_multi_higher");
					if (skill.Count > 0)
					{
						if (playerList[skill[0].pid].ride && skill[0].pid != at.index)
						{
							dbgLog("battle call:up_dmg_operation_multi_higher" + pctr());

							ss += (float)System.Math.Round((double)(playerList[skill[0].pid].param.operation * (skill[0].val / 100f)));
							logList.Add(new LOG_LIST { unit_id = skill[0].pid, param = LP.SKILL, s1 = skill[0].sid, p1 = 1 });
						}
					}
				}

				// Defender-side skills, cover, kill resistance and damage reductions run only when
				// df is a party index below 10.
				if (df.index < 10)
				{
					bool coverflag = false;
					// The cover redirection swaps df for the covering character, or for its tank
					// if it rides. The damage p was already computed from the original target's
					// avoidance and defense.
					if (df.index == coverPlayerId && coverPlayer != -1)
					{
// NPCカバーの発動
						logList.Add(new LOG_LIST { unit_id = coverPlayer, param = LP.COVER });
						if (playerList[coverPlayer].ride == false)
						{
							df = playerList[coverPlayer];
						} else
						{
							df = tankList[coverPlayer];
						}
						coverflag = true;
					}

					if (coverflag == false)
					{
// NPCサポート
// リーダーキャラが死んでいなくて、リーダーよりHPが多かったら
						skill = skill_player_search("cover_leader");
						// cover_leader protects only index 0, and only when the supporter is alive
						// and has more hp than df. df must have no sleep, paralysis or confusion,
						// and the supporter must have no exclusion, before the keyed roll is made.
						if (skill.Count > 0)
						{
							if (df.index != skill[0].pid && playerList[skill[0].pid].dead == false)
							{
								if (df.index == 0)
								{
									if (df.hp < playerList[skill[0].pid].hp)
									{
										int abnrCnt = 0;

										if (abnrCheck(df, ABNORMAL_ID.SLEEP))
										{
											abnrCnt++;
										}
										if (abnrCheck(df, ABNORMAL_ID.PARALYSIS))
										{
											abnrCnt++;
										}
										if (abnrCheck(df, ABNORMAL_ID.CONFUSE))
										{
											abnrCnt++;
										}
										if (playerList[skill[0].pid].bAbnr_exclusion != 0)
										{
											abnrCnt++;
										}
                                        
										if (abnrCnt == 0)
										{
											if (randValue("cover_leader", skill[0].count) < skill[0].val / 100f)
											{
												MLDebug.Action(() =>
												{
												});

												df = playerList[skill[0].pid];
												logList.Add(new LOG_LIST { unit_id = df.index, param = LP.SKILL, s1 = skill[0].sid, p1 = 1 });
												logList.Add(new LOG_LIST { unit_id = df.index, param = LP.COVER });

											}
										}
									}
								}
							}
						}
					}
// NPCサポート終わり

					skill = skill_search(df.index, SKILL_TURN.ST_AT_DM);
					// These are the defender's own damage skills, with the same count rules as the
					// attacker's.
					if (skill.Count > 0)
					{
						foreach (SKILL A in skill)
						{
							if (A.count > 0 || A.count == -1)
							{
								int cntIcr = 0;

								switch (A.effect_id)
								{
									case "down_dmg":
										MLDebug.Action(() =>
										{
										});

										// The reduction is 0.2 plus randRange(0, 4)/10 of base p,
										// subtracted from ss without rounding.
										if (randValue("down_dmg", A.count) < A.val / 100f)
										{
											ss -= ((float)((randRange(0, 4) / 10f) + 0.2f) * p);
											cntIcr++;
											logList.Add(new LOG_LIST { unit_id = df.index, param = LP.SKILL, s1 = A.sid, p1 = 1 });
										}

										break;

									case "regist_kill_none_damage":
										MLDebug.Action(() =>
										{
										});

										// This check fires only when the hit would be lethal using
										// the current p, ss, sd and critical, before forcing is
										// counted. Success zeroes both p and ss.
										if (df.ride == false && df.index < 10 && df.hp - (int)(((p + ss) * sd) * critical) <= 0)
										{
											if (randValue("regist_kill_none_damage", A.count) < A.val / 100f)
											{
												p = 0;
												ss = 0;
												cntIcr++;
												logList.Add(new LOG_LIST { unit_id = df.index, param = LP.SKILL, s1 = A.sid, p1 = 1 });
											}
										}
										break;

									case "occur_avoidance":
										// Avoidance applies only while riding. It logs a miss
										// entry, zeroes the damage terms, and the later DAMAGE
										// entry then records 0.
										if (df.ride == true && randValue("occur_avoidance", A.count) < A.val / 100f)
										{
											MLDebug.Action(() =>
											{
											});

											logList.Add(new LOG_LIST { unit_id = df.index, param = LP.SKILL, s1 = A.sid, p1 = 1 });
											logList.Add(new LOG_LIST { unit_id = df.index, param = LP.DAMAGE, p1 = -1 });
											p = 0;
											ss = 0;
											sd = 1;
										}
										break;
								}

								// The defender-side decrement also requires count > 0, so an
								// unlimited count of -1 is never changed.
								if (cntIcr != 0 && A.count != -1 && A.count > 0)
								{
									A.count--;
								}
							}
						}
					}

					bool regist_kill_slip = false;
					// A riding target uses the tank's regist_kill only when df is the tank itself;
					// otherwise the character's applies with class 110. A non-riding target uses
					// the character's skill with class 130, or whenever df is an ANIMAL.
					if (df.ride == true)
					{
						skill = skill_search_id(tankList[df.index].skillEntry, "regist_kill");
						if (skill.Count > 0)
						{
							if (df.memberType == UNIT_TYPE.TANK)
							{
								regist_kill_slip = true;
							}
						} else
						{
							skill = skill_search_id(playerList[df.index].skillEntry, "regist_kill");
							if (skill.Count > 0 && playerList[df.index].character_class == 110)
							{
								regist_kill_slip = true;
							}
						}
					} else
					{
						skill = skill_search_id(playerList[df.index].skillEntry, "regist_kill");
						if (skill.Count > 0)
						{
							if (playerList[df.index].character_class == 130)
							{
								regist_kill_slip = true;
							}
							if (df.memberType == UNIT_TYPE.ANIMAL)
							{
								regist_kill_slip = true;
							}
						}
					}
					if (regist_kill_slip)
					{
						MLDebug.Action(() =>
						{
						});

						// Lethality is tested using the damage so far times dmgForcing/100. A
						// dmgForcing of 0 is unused, so the factor is then 1.
						if (df.hp - (int)(((p + ss) * sd) * critical) * (dmgForcing != 0 ? (dmgForcing / 100f) : 1f) <= 0)
						{
							// The roll uses the first regist_kill entry found.
							if (randValue("regist_kill", skill[0].count) < skill[0].val / 100f)
							{
								// Leaving hp - 1 as fixed damage means df survives with 1 hp, for
								// example hp 40 takes 39. ss and forcing are cleared so they
								// cannot change that amount.
								fixDamage = (int)df.hp - 1;
								ss = 0;
								sd = 1;
								dmgForcing = 0;
								logList.Add(new LOG_LIST { unit_id = df.index, param = LP.SKILL, s1 = skill[0].sid, p1 = 1 });
								if (skill[0].count > 0)
								{
									skill[0].count--;
								}
							} else
							{
								logList.Add(new LOG_LIST { unit_id = df.index, param = LP.SKILL, s1 = skill[0].sid });
							}
						}
					}

					// A different, riding character holding down_dmg_higher subtracts val percent
					// of base p, rounded.
					skill = skill_player_search("down_dmg_higher");
					if (skill.Count > 0)
					{
						if (playerList[skill[0].pid].ride && skill[0].pid != df.index)
						{
							dbgLog("battle call:down_dmg_higher" + pctr());

							ss -= (float)System.Math.Round((double)((skill[0].val / 100f) * p));
							logList.Add(new LOG_LIST { unit_id = df.index, param = LP.SKILL, s1 = skill[0].sid, p1 = 1 });
						}
					}

					skill = skill_player_search_all("recover_fire_roundend_maxvalue");
					if (skill.Count > 0)
					{
						// This reduction applies only to enemy attacks whose action attribute_type
						// is 2, the same id the fire patterns pass as correctAttr.
						if (at.memberType == UNIT_TYPE.ENEMY)
						{
							int attackKind = Global.param.master.mst_battle_action_list[at.battleStat[at.selectBattle].battle_action_id].attribute_type;
							if (attackKind == 2)
							{
								ss -= (float)System.Math.Round((double)((skill[0].val / 100f) * p));
								logList.Add(new LOG_LIST { unit_id = df.index, param = LP.SKILL, s1 = skill[0].sid, p1 = 1 });
							}
						}
					}
				}

// ダメージ処理

				dbgLog("攻撃計算値　p:" + p + "  ad:" + ss + "  mu:" + sd + "  critical:" + critical + pctr());

				// The terms combine as ((p + ss) × sd) × critical. For example, p 18, ss 4, sd 1
				// and critical 2 give 44. Forcing at 150 then gives 66, rounded away from zero.
				p += ss;

				p *= sd;

				p *= critical;
				dbgLog("    at all:" + p + pctr());

				if (dmgForcing != 0)
				{
					p = (float)System.Math.Round((double)(p * (dmgForcing / 100f)), MidpointRounding.AwayFromZero);
					dbgLog("ダメージ補正  " + (dmgForcing / 100f) + "  dmgForcing" + dmgForcing + pctr());
				}
				// These overrides run in order: fixed damage replaces p, beastHp is added,
				// deathFlag replaces p with df.hp, and skip_target zeroes it.
				if (fixDamage != -1)
				{
					p = fixDamage;
					MLDebug.Action(() =>
					{
					});
				}
				if (beastHp != -1)
				{
					p += beastHp;
					MLDebug.Action(() =>
					{

					});
				}
				if (deathFlag == true)
				{
					p = (float)df.hp;
					MLDebug.Action(() =>
					{

					});
				}

				if (df.skip_target != 0)
				{
					p = 0;
				}
				MLDebug.Action(() =>
				{
				});
// 戦車のダメージ軽減
				if (df.memberType == UNIT_TYPE.TANK && ((df.hp - p) <= 0))
				{
					skill = skill_search_effect_id(df.otherEntry, "tank_safty_amulet");
					if (skill.Count > 0)
					{
						// When the hit would drop the tank to 0, the amulet gives a 10 percent
						// chance to cancel the damage and uses up one count.
						if ((randValue() < 0.1f))
						{
							p = 0;
							logList.Add(new LOG_LIST { unit_id = df.index, param = LP.S_AMULET });
							skill[0].count--;
						}
					}
				}

				// A hidden target is logged as a miss. Otherwise the final damage is logged
				// truncated to int, with critical - 1 as the flag.
				if (df.bHide != 0)
				{
					logList.Add(new LOG_LIST { unit_id = df.index, param = LP.DAMAGE, p1 = -1, p2 = (int)critical - 1 });
				} else
				{
					logList.Add(new LOG_LIST { unit_id = df.index, param = LP.DAMAGE, p1 = (int)p, p2 = (int)critical - 1 });
				}

// 最初のターンは生きるようにする フェアチャイルドだけ
				if (tuto_first == 0)
				{
					// tuto_first is incremented on the first hit that reaches this point, whether
					// or not it is lethal. On that hit, lethal damage is reduced to leave 2 hp:
					// for example, hp 10 and p 15 becomes p 8.
					tuto_first++;
// 死ぬようなダメージだったらHPを2残す
					if (df.hp - p <= 0)
					{
						MLDebug.Action(() =>
						{
						});

						p = (float)df.hp - 2;
					}
				}

				// A frozen target has a 5 percent chance of taking its full remaining hp. This
				// runs after the first-hit guard and can override it.
				if (abnrCheck(df, ABNORMAL_ID.FROST))
				{
					if (randValue() < 0.05f)
					{
						p = (float)df.hp;
					}
				}

// HP計算
				if (df.hp != 0)
				{
					// A target already at 0 hp is not reduced again and gets no second death
					// entry.
					df.hp -= p;
					if (df.hp <= 0)
					{
						df.hp = 0;
						df.dead = true;
						df.bAbnr_state = new List<ABNORMAL>();
						MLDebug.Action(() =>
						{
						});

						logList.Add(new LOG_LIST { unit_id = df.index, param = LP.DEAD });

						// An enemy death adds a killEnemy record, clears any provoke or cover held
						// by it, resets its defense boosts, and removes it from its group.
						if (df.memberType == UNIT_TYPE.ENEMY)
						{
							killEnemy.Add(new ENEMY_LIST(df.index, df.enemy_id, df.name, df.level, df.hp_max, df.unit_guid, 0, string.Empty, 0, 0f, df.exp));
							if (provokeEnemy == df.index)
							{
								provokeEnemy = -1;
							}
							if (coverEnemy == df.index)
							{
								coverEnemy = -1;
							}
							df.defMull = 0;
							df.defAddsub = 0;

// エネミーのグループ参照から抜く
							enemyGroupRemove(df.groupArea, df.index);
						} else
						{
							// A party death clears its escape, provoke and cover roles, resets its
							// defense boosts, and decrements lp, which the resurrect patterns
							// check.
							if (df.escapePlayer == true)
							{
								df.escapePlayer = false;
								escapePlayer = -1;
							}
							if (provokePlayer == df.index)
							{
								provokePlayer = -1;
							}
							if (coverPlayer == df.index)
							{
								coverPlayer = -1;
							}
							df.defMull = 0;
							df.defAddsub = 0;
							df.lp--;
						}
					} else
					{
// 増殖
						skill = skill_search_id(df.skillEntry, "add_monster");
						// A surviving unit with add_monster may split unless splitOff is set.
						// increaseMode 0 or 1 uses val percent, 2 always splits, and 3 never does.
						int spFlag = 0;
						int spRet = 0;

						if (skill.Count > 0 && splitOff == false)
						{
							float adds = 0;
							if (increaseMode == 1 || increaseMode == 0)
							{
								adds = skill[0].val / 100f;
							}
							if (increaseMode == 2)
							{
								adds = 1f;
							}
							if (increaseMode == 3)
							{
								adds = 0f;
							}
							float r = randValue();
							MLDebug.Action(() =>
							{
							});

							if (r < adds)
							{
								MLDebug.Action(() =>
								{
								});

								// The copy fills the first dead slot in df's area and keeps that
								// slot's index. It gets full hp, no ailments and 0 exp, and the
								// log reports the slot plus 10.
								foreach (int A in enemyArea[df.chrArea].entry)
								{
									if (enemyList[A].dead)
									{
										int bacIndex = enemyList[A].index;
										enemyList[A].copy(df);
										enemyList[A].index = bacIndex;
										enemyList[A].hp = enemyList[A].hp_max;
										enemyList[A].bAbnr_state = new List<ABNORMAL>();
										enemyList[A].exp = 0;
										enemyGroupAdd(df.groupArea, enemyList[A].index);

										spFlag = 1;
										spRet = A + 10;
										break;
									}
								}
							}

							logList.Add(new LOG_LIST { unit_id = df.index, param = LP.INCREASE, p1 = spFlag, p2 = spRet });
						}
						MLDebug.Action(() =>
						{
						});
					}
				}

				// This handles the attacker's death from self-destruct or collision damage. It
				// runs only when at is not already marked dead.
				if (at.hp <= 0)
				{
					if (at.dead == false)
					{
						at.hp = 0;
						at.dead = true;
						at.bAbnr_state = new List<ABNORMAL>();

						logList.Add(new LOG_LIST { unit_id = at.index, param = LP.DEAD });

						if (at.memberType == UNIT_TYPE.ENEMY)
						{
							killEnemy.Add(new ENEMY_LIST(at.index, at.enemy_id, at.name, at.level, at.hp_max, at.unit_guid, 0, string.Empty, 0, 0f, at.exp));
							enemyGroupRemove(at.groupArea, at.index);
							if (provokeEnemy == at.index)
							{
								provokeEnemy = -1;
							}
							if (coverEnemy == at.index)
							{
								coverEnemy = -1;
							}
							at.defMull = 0;
							at.defAddsub = 0;
						} else
						{
							// A destroyed tank dismounts its character, clearing ride on both the
							// tank and the character entries.
							if (at.memberType == UNIT_TYPE.TANK)
							{
								at.ride = false;
								playerList[at.index].ride = false;
								logList.Add(new LOG_LIST { unit_id = at.index, param = LP.GETTING_OFF });
							}

							if (provokePlayer == at.index)
							{
								provokePlayer = -1;
							}
							if (coverPlayer == at.index)
							{
								coverPlayer = -1;
							}
							at.defMull = 0;
							at.defAddsub = 0;
							at.lp--;
						}
					}
				} else
				{
					// Queued ailments are applied only when the attacker survives, and they are
					// applied even if df died from this hit.
					if (battleAbnormal.Count != 0)
					{
						foreach (string X in battleAbnormal)
						{
							int up_regist_status = 0;
							// A tank target sums the val of matching resistance skills in
							// otherEntry, picked by ailment id, and adds it to the regist_status
							// roll.
							if (df.memberType == UNIT_TYPE.TANK && df.otherEntry.Count > 0)
							{
								List<SKILL> regist_skill = new List<SKILL>();
								switch (X)
								{
									case "bdst_0005":
										regist_skill = skill_search_effect_id(df.otherEntry, "up_regist_burn");
										break;

									case "bdst_0006":
										regist_skill = skill_search_effect_id(df.otherEntry, "up_regist_frost");
										break;

									case "bdst_0010":
									case "bdst_0011":
									case "bdst_0012":
									case "bdst_0013":
									case "bdst_0014":
										regist_skill = skill_search_effect_id(df.otherEntry, "up_regist_gas");
										break;
								}
								foreach (SKILL zx in regist_skill)
								{
									up_regist_status += zx.val;
								}
							}

							// An ailment lands when the roll exceeds regist_status including that
							// bonus, or always when alwaysAbnormal is set.
							if (randValue() > regist_status(at, df, up_regist_status) || alwaysAbnormal == true)
							{
								setAbnormal(df, X);
							}
						}
					}
				}
			} else
			{
				// A failed hit roll logs only a miss entry. No damage, ailment or death handling
				// runs.
				logList.Add(new LOG_LIST { unit_id = df.index, param = LP.DAMAGE, p1 = -1 });
				MLDebug.Action(() =>
				{
				});
			}
		}	
	}
}
