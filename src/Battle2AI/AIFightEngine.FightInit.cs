/*
 * Builds the starting state of a battle from an enemy list and supplies the rules the battle code
 * asks about afterwards. Fight_Init sorts the enemies by group and fills the shared static
 * playerList and tankList with four crew/vehicle pairs and their carried ailments. It then carves
 * enemy slots out of the encounter pattern, loads each enemy from master data, runs skill_calc on
 * active units and rolls for a surprise attack that sets unexpectedly and speedList. The other
 * methods read or change that shared state: riding, weapon choice, attribute and
 * ailment-resistance multipliers, and ailment lookups and checks. Fight_Init must run first, since
 * they index the lists it creates.
 */
using UnityEngine;
using System.Collections.Generic;

using LitJson;


namespace Battle2AI
{
	public partial class AIFightEngine
	{
		/// <summary>
		/// Expects el to hold at least one entry; an empty list only fires a debug hook and
		/// returns, leaving the unit lists from any earlier battle as they were.
		/// </summary>
		public static void Fight_Init (List<ENEMY_LIST> el)
		{
            dbgLog("<color=yellow>============== Fight_Init call ================</color>" + pctr());

            if(el.Count <= 0)
            {
                // Each debug hook delegate is created once, on first use, and kept in a static
                // field, so later calls reuse the same instance; the same pattern repeats
                // throughout this file.
                if ((object)noEnemyListLog == null)
                {
                    noEnemyListLog = (() => { });
                }
                MLDebug.Action(noEnemyListLog);
                return;
            }

            {
                // bl is the same list object as el, so the caller's list is sorted in place; the
                // ordering also decides which entry becomes el[0], whose encount_pattern_id
                // defines the areas below.
                List<ENEMY_LIST> bl = el;
                if ((object)byGroupId == null)
                {
                    // Subtracting group ids gives ascending order, e.g. group ids 3, 1, 2 end up
                    // as 1, 2, 3.
                    byGroupId = ((ENEMY_LIST x, ENEMY_LIST y) => {
                        return x.group_id - y.group_id;
                    });
                }
                
                bl.Sort(byGroupId);
            }

            MLDebug.Action(delegate { });

            //----- 戦闘参加キャラ情報初期化
            logClear();

            CHARADATA_AI mc = new CHARADATA_AI();
            CHARADATA_AI mt = new CHARADATA_AI();

            // The unit lists and killEnemy are replaced with new objects rather than cleared, so
            // any reference still held to an earlier battle's list keeps the old data.
            playerList = new List<CHARADATA_AI>();
            tankList = new List<CHARADATA_AI>();
            enemyList = new List<CHARADATA_AI>();

            killEnemy = new List<ENEMY_LIST>();

            makeItemList();

            if ((object)itemListMadeLog == null)
            {
                itemListMadeLog = (() => { });
            }
            MLDebug.Action(itemListMadeLog);

            Get_mainTeamStatus();

            if ((object)teamStatusReadLog == null)
            {
                teamStatusReadLog = (() => { });
            }
            MLDebug.Action(teamStatusReadLog);

            // The leader takes slot 0 in both lists and its vehicle sits at the same slot, which
            // is why ride and setWeapon index playerList and tankList with one number.
            mc = player_Set(leader_id, 0, UNIT_TYPE.LEADER);
            setAbnormal(mc, MLLocalCharaData.m_leader);
		    playerList.Add(mc);

            // tank_Set is given the param of the crew member just added, so each player must be
            // added before its vehicle is built.
            mt = tank_Set(leader_tank_id, 0, playerList[0].param);
            setAbnormal(mt, MLLocalCharaData.m_leader);
            // The vehicle starts with the same riding state as its crew member.
            mt.ride = mc.ride;
		    tankList.Add(mt);            

            if ((object)leaderSetLog == null)
            {
                leaderSetLog = (() => { });
            }
            MLDebug.Action(leaderSetLog);

            mc=player_Set(member1_id, 1, UNIT_TYPE.MEMBER1);
            setAbnormal(mc, MLLocalCharaData.m_mem1);
            playerList.Add(mc);


            mt = tank_Set(member1_tank_id, 1, playerList[1].param);
            setAbnormal(mt, MLLocalCharaData.m_mem1);
            mt.ride = mc.ride;
            tankList.Add(mt);

            if ((object)member1SetLog == null)
            {
                member1SetLog = (() => { });
            }
            MLDebug.Action(member1SetLog);

            mc=player_Set(member2_id, 2, UNIT_TYPE.MEMBER2);
            setAbnormal(mc, MLLocalCharaData.m_mem2);
            playerList.Add(mc);


            mt = tank_Set(member2_tank_id, 2, playerList[2].param);
            setAbnormal(mt, MLLocalCharaData.m_mem2);
            mt.ride = mc.ride;
            tankList.Add(mt);
            
            if ((object)member2SetLog == null)
            {
                member2SetLog = (() => { });
            }
            MLDebug.Action(member2SetLog);

            mc=player_Set(helper_id, 3,UNIT_TYPE.HELPER);
            setAbnormal(mc, MLLocalCharaData.m_helper);
            playerList.Add(mc);


            mt = tank_Set(helper_tank_id,3, playerList[3].param);
            setAbnormal(mt, MLLocalCharaData.m_helper);
            mt.ride = mc.ride;
            tankList.Add(mt);

            // In tutorial mode every active player and vehicle has its skill list emptied;
            // inactive slots are left as set up.
            if (tutorial)
            {
                for (int ji = 0; ji < 4; ji++)
                {
                    if (playerList[ji].active()) playerList[ji].skillEntry = new List<SKILL>();
                    if (tankList[ji].active()) tankList[ji].skillEntry = new List<SKILL>();
                }
            }

            if ((object)helperSetLog == null)
            {
                helperSetLog = (() => { });
            }
            MLDebug.Action(helperSetLog);


            enemyArea = new List<AREA>();
            enemyGroup = new List<GROUP>();


            if ((object)enemyAreasClearedLog == null)
            {
                enemyAreasClearedLog = (() => { });
            }
            MLDebug.Action(enemyAreasClearedLog);

            //エリア抽出
            foreach (string eps in el[0].encount_pattern_id.Split('_'))
            {
                AREA area = new AREA();
                area.pattern = eps;

                area.entryMax = int.Parse(eps.Substring(0, 1));

                string size = eps.Substring(1, 1);
                switch (size)
                {
                    case "s":
                        area.size = 1;
                        break;
                    case "m":
                        area.size = 2;
                        break;
                    case "l":
                        area.size = 3;
                        break;
                    case "h":
                        area.size = 4;
                        break;
                    default:
                        area.size = 0;
                        break;
                }

                string pls = eps.Substring(2);
                switch (pls)
                {
                    case "GR":
                        area.place = 1;
                        break;
                    case "SK":
                        area.place = 2;
                        break;
                    case "UN":
                        area.place = 3;
                        break;
                    default:
                        area.place = 0;
                        break;
                }

                area.entry = new List<int>();

                enemyArea.Add(area);
            }

            

            // Enemy indexes start at 10; setAbnormal rejects any unit with index 10 or more, so
            // enemies never receive carried ailments through it.
            enemyCountId = 10;

            //エリア内, 敵の初期値

            {

                int ji = 0;
                foreach (AREA eq in enemyArea)
                {
                    // Pre-creates every slot as a dead placeholder with id 0 and records its
                    // enemyList position in the area's entry list. With areas of entryMax 3 and 2,
                    // enemyList gets five slots indexed 10 to 14, entry lists [0,1,2] and [3,4],
                    // and chrArea 0,0,0,1,1.
                    for (int i = 0; i < eq.entryMax; i++)
                    {
                        CHARADATA_AI charaAI = new CHARADATA_AI();

                        charaAI.index = enemyCountId;
                        charaAI.id = 0;
                        charaAI.chrArea = ji;

                        charaAI.dead = true;

                        enemyList.Add(charaAI);

                        eq.entry.Add(enemyList.Count - 1);

                        enemyCountId++;
                    }
                    ji++;
                }
            }

            if ((object)enemySlotsMadeLog == null)
            {
                enemySlotsMadeLog = (() => { });
            }
            MLDebug.Action(enemySlotsMadeLog);


            int dbctr = 0;

            if ((object)enemyLoadStartLog == null)
            {
                enemyLoadStartLog = (() => { });
            }
            MLDebug.Action(enemyLoadStartLog);


            //抽出した敵読込
            foreach (ENEMY_LIST eo in el)
            {
                MLDebug.Action(delegate { });

                // The result is used directly as an enemyList position; -1 means no free slot, and
                // Fight_Init returns at once, so skill_calc, the surprise roll and the counter
                // resets below do not run.
                int ep = enemyGetFreeArea(eo.enemy_id);
                if (ep == -1)
                {
                    MLDebug.Action(delegate { });
                    return;
                }

                int grp = enemyGetGroup(eo.group_id, ep);

                enemyList[ep].groupArea = grp;

                MLDebug.Action(delegate { });
                NR_parts_mst_enemy eay = Global.param.master.GetMstEnemyData(eo.enemy_id, true);

                MLDebug.Action(delegate { });

                // id takes the master no while enemy_id keeps the master key; exp is filled from
                // eo.enemy_no.
                enemyList[ep].id = eay.no;

                enemyList[ep].enemy_id = eay.enemy_id;

                enemyList[ep].memberType = UNIT_TYPE.ENEMY;
                enemyList[ep].character_class = eay.type;

                // param is first built straight from the master record and cparam starts empty;
                // both are settled after the class check below.
                enemyList[ep].param = new AIFightEngine.PARAM_AI(eay);
                enemyList[ep].cparam = new PARAM_AI();
                enemyList[ep].name = eay.name;
                enemyList[ep].gender = eay.place;
                enemyList[ep].level = eo.enemy_lv;
                enemyList[ep].hp = eay.hp;
                enemyList[ep].hp_max = eay.hp;
                enemyList[ep].dead = false;
                enemyList[ep].exp = eo.enemy_no;

                MLDebug.Action(delegate { });

                enemyList[ep].battle_id = eay.battle_id;
                enemyList[ep].bid = GetEntry_battle_id(enemyList[ep].battle_id);

                // The enemy's battle_id must be a valid key into mst_battle_list, since its
                // pattern is read without a lookup check.
                enemyList[ep].pattern_id = Global.param.master.mst_battle_list[enemyList[ep].battle_id].battle_pattern_id;

                var uif = setEnemyBattle(enemyList[ep].battle_id);

                enemyList[ep].battleStat = uif;

                enemyList[ep].unit_guid = eo.unit_guid;

                if (eay.enemy_skill_id_list != null)
                {
                    // Every comma-separated id is compared against the whole enemy skill master
                    // and each matching entry adds one SKILL, so an id with no match adds nothing
                    // and a repeated id adds its skills again.
                    foreach (string cpx in eay.enemy_skill_id_list.Split(','))
                    {
                        string etq;

                        MLDebug.Action(delegate { });

                        if ((etq = cpx.ToString()) != null)
                        {
                            string wcx = etq;
                            {
                                foreach (var s in Global.param.master.mst_enemy_skill_list)
                                {
                                    if (s.Value.enemy_skill_id == wcx)
                                    {
                                        MLDebug.Action(delegate { });
                                        enemyList[ep].skillEntry.Add(new SKILL(s.Value.enemy_skill_id, 0, 0, s.Value.timing_1, s.Value.use_condition, s.Value.val, s.Value.use_max , s.Value.skill_effect_id, get_skilleffect_turn(s.Value.skill_effect_id), get_skilleffect_speed(s.Value.skill_effect_id), 0, 0, 0));
                                    }
                                }

                            }
                        }
                    }
                }

                // WANTED enemies keep the raw master stats and hp set above; every other class is
                // rescaled by enemyLev_Calc for enemy_lv, and the resulting e_hp becomes both
                // current and maximum hp.
                if (enemyList[ep].character_class != (int)CTYPE_ID.WANTED)
                {
                    enemyList[ep].param = enemyLev_Calc(eay, eo.enemy_lv, eo.enemy_lv);

                    enemyList[ep].hp = enemyList[ep].param.e_hp;
                    enemyList[ep].hp_max = enemyList[ep].param.e_hp;
                }

                // cparam is the working copy used by combat formulas such as attr_ofs and
                // regist_status; it is filled from param on both paths.
                enemyList[ep].cparam.copy(enemyList[ep].param);

                MLDebug.Action(delegate
                {
                    DebugParamPrint(enemyList[ep].name, enemyList[ep].param, enemyList[ep].hp, enemyList[ep].index, (int)enemyList[ep].id);
                });

                dbctr += 1;

            }

            if ((object)firstEnemyParamPrint == null)
            {
                firstEnemyParamPrint = (() => {
                    DebugParamPrint(enemyList[0].name + "at param :", enemyList[0].param, enemyList[0].hp, enemyList[0].index, (int)enemyList[0].id);
                });
            }
            MLDebug.Action(firstEnemyParamPrint);


            if ((object)enemyLoadEndLog == null)
            {
                enemyLoadEndLog = (() => { });
            }
            MLDebug.Action(enemyLoadEndLog);



            // Skill totals are computed once every unit is in place, and only for active units.
            foreach (CHARADATA_AI t in playerList) { if (t.active()) t.skill_calc(); }
            foreach (CHARADATA_AI t in tankList) { if (t.active()) t.skill_calc(); }
            foreach (CHARADATA_AI t in enemyList) { if (t.active()) t.skill_calc(); }

            if ((object)skillCalcDoneLog == null)
            {
                skillCalcDoneLog = (() => { });
            }
            MLDebug.Action(skillCalcDoneLog);

            float ptr = 0f;
            float mtr = 0f;
            int qty = 0;

            if ((object)perceptionAverageStartLog == null)
            {
                perceptionAverageStartLog = (() => { });
            }
            MLDebug.Action(perceptionAverageStartLog);

            //--- プレイヤー側の知覚力集計(平均計算)
            {
                // ptr ends as the mean perception of active party members and mtr below as that of
                // active enemies; the surprise roll uses their ratio.
                foreach (CHARADATA_AI t in playerList)
                {
                    if (t.active())
                    {
                        qty++;
                        ptr += t.param.perception;
                        MLDebug.Action(delegate { });
                    }
                }
            }
            ptr /= qty;

            MLDebug.Action(delegate { });

            qty = 0;



            //--- 敵側の知覚力集計(平均計算)
            {
                {
                    {
                        foreach (CHARADATA_AI t in enemyList)
                        {
                            if (t.active())
                            {
                                qty++;
                                mtr += t.param.perception;

                                MLDebug.Action(delegate { });
                            }
                        }
                    }
                    mtr /= qty;
                }
                MLDebug.Action(delegate { });
            }

            MLDebug.Action(delegate { });

            //--- 不意打ち判定
            {
                {
                    {
                        {
                            
                            // The party ambush chance is (party / enemy perception) × 0.1, e.g.
                            // averages 30 and 20 give 0.15; tuto_unexp forces it. Only when that
                            // fails is a second, separate roll made for an enemy ambush at (enemy
                            // / party) × 0.1, here about 0.067.
                            if (randValue() < (ptr / mtr) * 0.1 || tuto_unexp)
                            {
                                if ((object)partySurpriseLog == null)
                                {
                                    partySurpriseLog = (() => { });
                                }
                                MLDebug.Action(partySurpriseLog);

                                if ((object)partySurpriseOrderLog == null)
                                {
                                    partySurpriseOrderLog = (() => { });
                                }
                                MLDebug.Action(partySurpriseOrderLog);

                                // unexpectedly is 1 when the party strikes first, 2 when the enemy
                                // does and 0 with no surprise; speed_calc builds the turn order
                                // for the side named.
                                unexpectedly = 1;
                                speedList = speed_calc(UNIT_TYPE.PLAYER);
                            }
                            else if(randValue() < (mtr / ptr) * 0.1)
                            {
                                bool supriseAttackCheck = false;

                                // A party skill named cancel_supriseattack can block the enemy
                                // ambush with chance val/100, using only the first match found; a
                                // block is logged against that skill's owner and falls back to
                                // normal turn order.
                                List<SKILL> skl = skill_player_search("cancel_supriseattack");

                                if (skl.Count != 0 && randValue("cancel_supriseattack", skl[0].count) < (skl[0].val / 100f))
                                {
                                    if ((object)surpriseCancelledLog == null)
                                    {
                                        surpriseCancelledLog = (() => { });
                                    }
                                    MLDebug.Action(surpriseCancelledLog);

                                    supriseAttackCheck = true;
                                    logList.Add(new LOG_LIST() { unit_id = skl[0].pid, param = LP.SKILL, s1 = skl[0].sid, p1 = 1 });
                                }

                                if (!supriseAttackCheck)
                                {
                                    if ((object)enemySurpriseLog == null)
                                    {
                                        enemySurpriseLog = (() => { });
                                    }
                                    MLDebug.Action(enemySurpriseLog);

                                    unexpectedly = 2;
                                    speedList = speed_calc(UNIT_TYPE.ENEMY);
                                }
                                else
                                {
                                    if ((object)surpriseCancelledOrderLog == null)
                                    {
                                        surpriseCancelledOrderLog = (() => { });
                                    }
                                    MLDebug.Action(surpriseCancelledOrderLog);

                                    unexpectedly = 0;
                                    speedList = speed_calc(UNIT_TYPE.ALL);
                                }
                            }
                            else
                            {
                                if ((object)noSurpriseLog == null)
                                {
                                    noSurpriseLog = (() => { });
                                }
                                MLDebug.Action(noSurpriseLog);

                                unexpectedly = 0;
                                speedList = speed_calc(UNIT_TYPE.ALL);
                            }

                            // The surprise outcome is logged with unit_id -1 on every path, then
                            // the round and turn counters and escapeGuaranteed are reset for the
                            // new battle.
                            logList.Add(new LOG_LIST() { unit_id = -1, param = LP.UNEXPECTEDLY, p1 = unexpectedly});

                            roundCount = 0;
                            turnCount = 0;

                            escapeGuaranteed = false;
                        }
                    }
                }
            }
		}

		/// <summary>
		/// 乗り物ON/OFF
		/// </summary>
		/// <param name="id">攻撃者ID</param>
		/// <param name="f">乗り物</param>
		public static bool ride(int id,bool f)
		{
			// Returns false while no battle has been set up.
			if (playerList.Count == 0) return false;
			// Boarding is refused when the vehicle is active but dead; getting off is still
			// allowed in that state.
			if (f && tankList[id].active() && tankList[id].dead) return false;
			// Both crew member and vehicle in slot id must be active; the flag is written to both
			// so they stay in step.
			if (playerList[id].active() && tankList[id].active())
			{
				playerList[id].ride = f;
				tankList[id].ride = f;
				
				return true;
			}

			return false;
		}
		/// <summary>
		/// 乗り物ONかどうか
		/// </summary>
		/// <param name="id">攻撃者ID</param>
		public static bool isRide(int id)
		{
			if (playerList.Count == 0) return false;
			// Only an active crew member can report riding; the vehicle's flag is not consulted.
			return (playerList[id].active() && playerList[id].ride);
		}
		/// <summary>
		/// 武器変更
		/// 変更できない場合は false が返ります
		/// </summary>
		/// <returns>武器を変更できたかどうか</returns>
		/// <param name="n">参照番号</param>
		/// <param name="t">使用者</param>
		/// <param name="wid">武器番号</param>
		public static bool setWeapon(int n,UNIT_TYPE t,int wid)
		{
            MLDebug.Action(delegate { });
            // The crew member in slot n must be active even when the vehicle's weapon is being
            // changed.
            if (!playerList[n].active())
			{
                if ((object)weaponUnitInactiveLog == null)
                {
                    weaponUnitInactiveLog = (() => { });
                }
                MLDebug.Action(weaponUnitInactiveLog);
				return false;
			}

			if (t == UNIT_TYPE.PLAYER)
			{
				// A wid of -1 or one past the end of weaponStat is refused.
				if (wid == -1 || playerList[n].weaponStat.Count <= wid)
				{
                    if ((object)playerWeaponIndexBadLog == null)
                    {
                        playerWeaponIndexBadLog = (() => { });
                    }
                    MLDebug.Action(playerWeaponIndexBadLog);
					return false;
				}

				// ANIMAL members cannot change weapons. Choosing the current weapon succeeds
				// without recalculating; a slot whose sid is null holds no weapon and is refused.
				// A real change reruns skill_calc so weapon-based skills follow the new choice.
				if (playerList[n].active() && playerList[n].memberType != UNIT_TYPE.ANIMAL)
				{
					if (playerList[n].selectWeapon == wid) return true;

					if (playerList[n].weaponStat[wid].sid != null)
					{
						playerList[n].selectWeapon = wid;
                        playerList[n].skill_calc();
                        return true;
					}
				}

				return false;
			}

			// Same rules for the vehicle in slot n, without the ANIMAL exclusion; any UNIT_TYPE
			// other than PLAYER or TANK returns false.
			if (t == UNIT_TYPE.TANK)
			{
				if (wid == -1 || tankList[n].weaponStat.Count <= wid)
				{
                    if ((object)tankWeaponIndexBadLog == null)
                    {
                        tankWeaponIndexBadLog = (() => { });
                    }
                    MLDebug.Action(tankWeaponIndexBadLog);

					return false;
				}
				
				if (tankList[n].active())
				{
					if (tankList[n].selectWeapon == wid) return true;

					if (tankList[n].weaponStat[wid].sid != null)
					{
						tankList[n].selectWeapon = wid;
                        tankList[n].skill_calc();
                        return true;
                    }
				}
				return false;
			}
			return false;
		}
		
		
		/// <summary>
		/// 選択した武器
		/// </summary>
		/// <returns>The selec tweapon.</returns>
		/// <param name="n">N.</param>
		/// <param name="t">T.</param>
		public static int getSelectWeapon(int n,UNIT_TYPE t)
		{
			// Returns -1 for an inactive unit or an unsupported type, the same value setWeapon
			// refuses.
			if (t == UNIT_TYPE.PLAYER) { if (playerList[n].active())
				{ return playerList[n].selectWeapon; }	return -1; }
				
			else if (t == UNIT_TYPE.TANK) { if (tankList[n].active())
				{ return tankList[n].selectWeapon; } return -1; }
			return -1;
		}
		
		/// <summary>
		/// 属性補正
		/// </summary>
		/// <returns>属性補正</returns>
		/// <param name="type">攻撃の属性</param>
		/// <param name="p">攻撃スキルの属性補正</param>
		/// <param name="df">防御側</param>
		public static float attr_ofs(int type,int p,ref CHARADATA_AI df)
		{
			// The result is the skill factor p/100 scaled by the defender's attribute value plus
			// its offset, read as a percentage. E.g. p 120, attr_fire 50 and poffs.attr_fire 10
			// give 1.2 × 0.6 = 0.72. Type 0, an unknown type or a negative base value returns 1.0
			// and ignores p entirely.
			float x = p / 100.0f;

			
			switch(type)
			{
			case 0:
				return 1.0f;
				
			
			case 1:
				// Only the cparam value is tested for being negative; the poffs offset is added
				// after the test.
				if(df.cparam.attr_normal < 0) return 1.0f;
				x*=(df.cparam.attr_normal+df.poffs.attr_normal)/100f;
				break;
				
			case 2:
				if(df.cparam.attr_fire < 0) return 1.0f;
				x*=(df.cparam.attr_fire+df.poffs.attr_fire)/100f;
				break;
				
			case 3:
				if(df.cparam.attr_cold < 0) return 1.0f;
				x*=(df.cparam.attr_cold+df.poffs.attr_cold)/100f;
				break;
				
			case 4:
				if(df.cparam.attr_electric < 0) return 1.0f;
				x*=(df.cparam.attr_electric+df.poffs.attr_electric)/100f;
				break;
			case 5:
				if(df.cparam.attr_lazer < 0) return 1.0f;
				x*=(df.cparam.attr_lazer+df.poffs.attr_lazer)/100f;
				break;
			case 6:
				if(df.cparam.attr_sonic < 0) return 1.0f;
				x*=(df.cparam.attr_sonic+df.poffs.attr_sonic)/100f;
				break;
			case 7:
				if(df.cparam.attr_air < 0) return 1.0f;
				x*=((float)df.cparam.attr_air+(float)df.poffs.attr_air)/100f;
				break;
			case 8:
				if(df.cparam.attr_water < 0) return 1.0f;
				x*=(df.cparam.attr_water+df.poffs.attr_water)/100f;
				break;
				
			default:
				return 1.0f;
			}
			
			return x;
		}

		/// <summary>
		/// 状態異常の抵抗率
		/// （相手HP＋幸運）÷（相手HP＋幸運＋攻撃力）×100＋状態異常耐性＋regist
		/// を100で割った値
		/// </summary>
		/// <returns>抵抗率</returns>
		/// <param name="at">攻撃側</param>
		/// <param name="df">防御側</param>
		/// <param name="regist">regist.</param>
		public static float regist_status(CHARADATA_AI at,CHARADATA_AI df,int regist = 0)
		{
            if ((object)registStatusLog == null)
            {
                registStatusLog = (() => { });
            }
            MLDebug.Action(registStatusLog);

			// E.g. defender hp 80 and lucky 20 against attacker offense 100: 100/200 × 100 = 50,
			// plus regist_abnormal 10 and regist 5 gives 65, returned as 0.65. Current hp is used,
			// so a wounded defender resists less, and the sum is not capped at 1.
			float x = ((float)df.hp + (float)df.cparam.lucky) / ((float)df.hp + (float)df.cparam.lucky + at.cparam.offense)*100f + df.regist_abnormal + (float)regist;

            MLDebug.Action(delegate { });
			
			return x/100f;
		}
		
		/// <summary>
		/// 状態異常のグループ
		/// </summary>
		/// <returns>異常状態</returns>
		/// <param name="id">異常ID</param>
		public static ABNORMAL_GRP getAbnrGrp(ABNORMAL_ID id)
		{
			// Poison, acid and paralysis map to CONTINUOUS; sleep, confuse, burn and frost to
			// TEMPORALY; the five GAS ids to GAS; any other id to NONE.
			switch(id)
			{
			case ABNORMAL_ID.POISON :	return ABNORMAL_GRP.CONTINUOUS;
			case ABNORMAL_ID.ACID :		return ABNORMAL_GRP.CONTINUOUS;
			case ABNORMAL_ID.PARALYSIS:	return ABNORMAL_GRP.CONTINUOUS;
			case ABNORMAL_ID.SLEEP :	return ABNORMAL_GRP.TEMPORALY;
			case ABNORMAL_ID.CONFUSE :	return ABNORMAL_GRP.TEMPORALY;
			case ABNORMAL_ID.BURN :		return ABNORMAL_GRP.TEMPORALY;
			case ABNORMAL_ID.FROST :	return ABNORMAL_GRP.TEMPORALY;
			case ABNORMAL_ID.GAS_DETH :	return ABNORMAL_GRP.GAS;
			case ABNORMAL_ID.GAS_SLEEP :	return ABNORMAL_GRP.GAS;
			case ABNORMAL_ID.GAS_PALSY :	return ABNORMAL_GRP.GAS;
			case ABNORMAL_ID.GAS_POISON :	return ABNORMAL_GRP.GAS;
			case ABNORMAL_ID.GAS_CONFUSE :	return ABNORMAL_GRP.GAS;
			default :				return ABNORMAL_GRP.NONE;
			}
		}
		
		/// <summary>
		/// 状態異常情報を取得  STRING
		/// </summary>
		/// <returns>異常状態</returns>
		/// <param name="id">異常ID</param>
		public static ABNORMAL getAbnormalStat(string id)
		{
			ABNORMAL bns = new ABNORMAL();
			// Scans every master entry without stopping, so if several share the id the last one
			// wins; with no match a fresh ABNORMAL with default fields is returned.
			foreach(KeyValuePair<string,NR_parts_mst_battle_abnormal> v  in Global.param.master.mst_battle_abnormal_list)
			{
				if(v.Value.battle_abnormal_id == id)
				{
					bns.type = (ABNORMAL_ID)v.Value.type;
					bns.group = getAbnrGrp(bns.type);
					bns.num_a = v.Value.num_a;
					bns.num_b = v.Value.num_b;
					bns.num_c = v.Value.num_c;
					bns.num_d = v.Value.num_d;
					bns.is_apply_tank = v.Value.is_apply_tank;
					bns.is_apply_character = v.Value.is_apply_character;
				}
			}
			return bns;
		}
		
		/// <summary>
		/// 状態異常情報を取得　ABNORMAL_ID
		/// </summary>
		/// <returns>異常状態</returns>
		/// <param name="type">異常の種類</param>
		public static ABNORMAL getAbnormalStat(ABNORMAL_ID type)
		{
			ABNORMAL bns = new ABNORMAL();
			// Works like the string overload but matches on the ailment type, with the same
			// last-match-wins rule.
			foreach(KeyValuePair<string,NR_parts_mst_battle_abnormal> v  in Global.param.master.mst_battle_abnormal_list)
			{
				if(v.Value.type == (int)type)
				{
					bns.type = (ABNORMAL_ID)v.Value.type;

					bns.group = getAbnrGrp(bns.type);
					bns.num_a = v.Value.num_a;
					bns.num_b = v.Value.num_b;
					bns.num_c = v.Value.num_c;
					bns.num_d = v.Value.num_d;
					bns.is_apply_tank = v.Value.is_apply_tank;
					bns.is_apply_character = v.Value.is_apply_character;
				}
			}
			return bns;
		}

		/// <summary>
		/// 対象の異常状態を確認
		/// </summary>
		/// <returns><c>true</c>, if abnormal was checked, <c>false</c> otherwise.</returns>
		/// <param name="c">C.</param>
		/// <param name="id">Identifier.</param>
		public static bool abnrCheck(CHARADATA_AI c,ABNORMAL_ID id)
		{
			// Inactive units never report an ailment; the first entry in bAbnr_state with a
			// matching type returns true.
			if (!c.active()) return false;

			if (c.bAbnr_state.Count == 0) return false;
			foreach (ABNORMAL b in c.bAbnr_state) { if (b.type == id) return true; }
			return false;
		}
		
		
		/// <summary>
		/// 対象の異常状態を確認
		/// </summary>
		/// <returns><c>true</c>, if abnormal was checked, <c>false</c> otherwise.</returns>
		/// <param name="c">C.</param>
		/// <param name="gp">Gp.</param>
		public static bool abnrCheck(CHARADATA_AI c,ABNORMAL_GRP gp)
		{
			// Same check by group, so any ailment of that group is enough.
			if (!c.active()) return false;

			if (c.bAbnr_state.Count == 0) return false;
			foreach (ABNORMAL b in c.bAbnr_state) { if (b.group == gp) return true; }
			return false;
		}

		/// <summary>
		/// 状態異常を書き込み
		/// </summary>
		/// <returns><c>true</c>, if abnormal was set, <c>false</c> otherwise.</returns>
		/// <param name="c">C.</param>
		/// <param name="dt">Dt.</param>
		public static bool setAbnormal(CHARADATA_AI c,MLLocalCharaData.CHARADATA dt)
		{
			// Units with index 10 or more, which covers the enemy slots made in Fight_Init, get
			// nothing and return false.
			if (c.index >= 10) return false;
			
			// A memberType of exactly PLAYER reads the character flags; any other memberType reads
			// the tank_ flags. The method returns true even when no flag was set.
			if (c.memberType == UNIT_TYPE.PLAYER)
			{
				if (dt.bAbnr_acid) setAbnormal(c,ABNORMAL_ID.ACID);
				if (dt.bAbnr_paralysis) setAbnormal(c,ABNORMAL_ID.PARALYSIS);
				if (dt.bAbnr_posion) setAbnormal(c,ABNORMAL_ID.POISON);
			}
			else
			{
				if (dt.tank_bAbnr_acid) setAbnormal(c,ABNORMAL_ID.ACID);
				if (dt.tank_bAbnr_paralysis) setAbnormal(c,ABNORMAL_ID.PARALYSIS);
				if (dt.tank_bAbnr_posion) setAbnormal(c,ABNORMAL_ID.POISON);
			}
			
			return true;
		}
	}
}
