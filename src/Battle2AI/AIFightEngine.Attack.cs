/*
 * Runs one turn for the combatant at speedList[turnCount] and reports whether that turn could be
 * processed. Allies (PLAYER or TANK entries) act on the command code cmd. Every other entry picks
 * an action from its battleStat table using the rule named by its pattern_id. Both paths fill
 * targetType, targetType2, repeat_count, attack_count and optionally several weapon entries in
 * attack_base, then meet at execattack, where tgListMake builds targets and battleCalc applies
 * each hit. Exits funnel through CastError (restore weapon, mark attackOrder -1), paramchk
 * (nextTurnChk) and notcondChk, and each label falls through into the next.
 */
using System;
using System.Collections.Generic;
using Battle2;
using UnityEngine;

namespace Battle2AI
{
    public partial class AIFightEngine
    {
        /// <summary>
        /// Returns false without advancing the turn in these cases: either side's isAllDead result
        /// is zero or less, the round or turn counter holds -1, speedList is empty or used up, or a
        /// shell command finds no usable main weapon. Otherwise it returns true. For allies, cmd
        /// selects 0 fight, 1 basic action, 2 skill, 3 guard, 4 item, 5 shell or 6 escape. param
        /// indexes skillEntry, itemList or shellEntry, and target is a chosen unit id. For AI
        /// units, param and target both -1 make cmd a forced battleStat index.
        /// </summary>
        public static bool Fight_Attack(int cmd, int param = 0,int target = 0)
        {

			#region _■

			// Number of full passes of target building plus hitting. It stays 1 unless the
			// multiple_attack skill or the up_attack_count roll raises it, and each pass calls
			// tgListMake again.
			var	    attack_count    =	1;
			// Hits dealt to every target within one pass. For allies that keep target_all, the
			// attack_base loop replaces it with each entry's own count.
			var		repeat_count    =	1;
			// targetType and targetType2 go unchanged to tgListMake as the two target selectors.
			// Each command fills them from weapon, skill, item, shell or master action data.
			var		targetType      =	0;
			var		targetType2     =	0;
			// Set only by the item effects listed under cmd 4. It lets dead allies pass the dead
			// check in the hit loop and receive battleCalc.
			var		IsNoDamageHp    =	false;
			// Cleared by the combat_multi and kill skills so the attack_base loop keeps the
			// skill's target_1 and target_2. Without that, the loop would overwrite targetType2
			// and repeat_count from the selected weapon.
			var		target_all      =	true;
			// Weapon index put back at CastError. It is first captured before an ally's command
			// runs and captured again at execattack.
			var		selectWeaponBak =	0;

			MLDebug.Action(() => { });

            #endregion

            // splitOff is an engine field, not a local. It is reset on every call so that only the
            // multi-weapon, multiple_attack and up_attack_count paths of this call leave it true.
            splitOff = false;

            //複数回攻撃用大元リスト（武器毎に攻撃する数が変わるため）
            var attack_base = new List<ATTACK_LIST>();

            //プレイヤー、敵のどちらかが全滅してないか
            if (isAllDead(UNIT_TYPE.PLAYER) <= 0)
            {
                MLDebug.Action(() => { });
                // A side whose isAllDead result is zero or less stops processing here, before any
                // turn, weapon or log state changes.
                return false;
            }

            if (isAllDead(UNIT_TYPE.ENEMY) <= 0)
            {
                MLDebug.Action(() => { });
                return false;
            }

            //ターンカウントが-1（戦闘終了信号）だったら、抜ける
            if (roundCount == -1)
            {
                // roundCount -1 is the end-of-battle marker. The hit loop later checks it together
                // with turnCount -1 to abandon an action mid-way.
                return false;
            }
            //リストの数がなかったら、抜ける（基本ここには来ない）
            if (turnCount == -1)
            {
                return false;
            }

            // Guards the speedList[turnCount] lookups below against an empty list.
            if (speedList.Count == 0)
            {
                return false;
            }

            // turnCount equal to the list length means every entry has had its turn this round, so
            // there is nothing left to index.
            if (turnCount == speedList.Count)
            {
                return false;
            }
            //今回操作するキャラ

            CHARADATA_AI pww;

            // PLAYER and TANK entries use their speedList index directly in playerList and
            // tankList, which share indices. Enemy entries are stored in enemyList 10 below their
            // index.
            if (speedList[turnCount].memberType == UNIT_TYPE.PLAYER ||
                speedList[turnCount].memberType == UNIT_TYPE.TANK)
            {
                MLDebug.Action(() => { });
                //プレイヤーの場合

                pww = playerList[speedList[turnCount].index];

                //死んでいたら
                if (pww.dead)
                {
                    MLDebug.Action(() => { });
                    // A dead ally forfeits its slot, and nextTurnChk moves the turn on.
                    nextTurnChk();
                    return true;
                }
                // attackOrder -1 is the mark written near the end of this method after an ally
                // acts. A repeated call for the same entry therefore only advances the turn.
                if (pww.attackOrder == -1)
                {
                    MLDebug.Action(() => { });
                    nextTurnChk();
                    return true;
                }
                //乗り物だったら処理を入れ替える（pwwの部分だけ）
                if (pww.ride)
                {
                    MLDebug.Action(() => { });
                    // While riding, pww becomes the tank at the same index, so weapons, ammo and
                    // logs below use the vehicle. The confusion check and the skill owner still
                    // read the rider from playerList.
                    pww = tankList[speedList[turnCount].index];
                }
                //状態変化チェック(スリプル、凍結、防御効果中は行動不能)
                if (abnrCheck(pww, ABNORMAL_ID.SLEEP) || fightSkip || abnrCheck(pww, ABNORMAL_ID.FROST))
                {
                    MLDebug.Action(() => { });
                    // Sleep, frost or the engine-wide fightSkip flag forfeit the turn before any
                    // command runs, so no item, skill use or ammo is spent.
                    nextTurnChk();
                    return true;
                }
                // Captured before any command changes selectWeapon. Paths that jump to CastError
                // before execattack restore this value.
                selectWeaponBak = pww.selectWeapon;
                //混乱状態チェック
                if (cmd == 0 && abnrCheck(playerList[speedList[turnCount].index], ABNORMAL_ID.CONFUSE))
                {
                    MLDebug.Action(() => { });
                    // Confusion overrides only a plain fight command (cmd 0). The caller's weapon
                    // choice and target are dropped, and control jumps straight to execattack past
                    // the command switch.
                    pww.bid = 0;
                    pww.battle_id = "";
                    pww.pattern_id = "";
                    //混乱状態で弾切れだったら、空打ちする
                    if (pww.memberType == UNIT_TYPE.TANK && pww.weaponStat[pww.selectWeapon].bullet_num == 0)
                    {
                        // The turn is advanced here through nextTurnChk.
                        logList.Add(new LOG_LIST() { unit_id = pww.index, param = LP.MESSAGE, s1 = msgList[4] });
                        nextTurnChk();
                        return true;
                    }

                    //混乱時は相手を選んではいけないか、武器の選択をしてはいけないか
                    //武器を構え直すか
                    param_set(pww);
                    // A normal attack fixes the first selector at 1. A confused unit instead takes
                    // 1 plus the truncated randRange(0, 2) draw, so its targets are built from a
                    // random selector.
                    targetType = 1 + (int)randRange(0, 2);

                    MLDebug.Action(() => { });
                    // The second selector comes from the weapon that param_set left selected.
                    targetType2 = pww.weaponStat[pww.selectWeapon].attack_target_type;

                    //乱数で連撃の回数を決定
                    //Oより小さかったら1にする
                    repeat_count = pww.weaponStat[pww.selectWeapon].attack_count_max == pww.weaponStat[pww.selectWeapon].attack_count_min ? pww.weaponStat[pww.selectWeapon].attack_count_min : (int)(randRange(0, 9999) % (pww.weaponStat[pww.selectWeapon].attack_count_max - pww.weaponStat[pww.selectWeapon].attack_count_min)) + pww.weaponStat[pww.selectWeapon].attack_count_min;
                    // Worked roll: attack_count_min 1 and max 3 give a spread of 2, and a
                    // non-negative draw modulo 2 adds 0 or 1, so the count is 1 or 2. The max is
                    // produced only when min equals max. A result of zero or less, as with min and
                    // max both 0, becomes one hit.
                    if (repeat_count <= 0)
                    {
                        repeat_count = 1;
                    }

                    // -1 discards any unit the caller named, so targets come only from tgListMake.
                    target = -1;
                    goto execattack;
                }
                //行動タイプで処理を分岐
                switch (cmd)
                {
                        //戦闘行動
                    case 0:
                        MLDebug.Action(() => { });
                        // Clearing bid, battle_id and pattern_id stops ids left by an earlier
                        // skill, item or shell turn from being reused by this plain attack.
                        pww.bid = 0;
                        pww.battle_id = "";
                        pww.pattern_id = "";
                        if (pww.memberType == UNIT_TYPE.TANK)
                        {
                            // Tanks pick their weapon automatically. Priority is the first WK_VICE
                            // regardless of ammo, then the first WK_MAIN with ammo, then the first
                            // WK_SE with ammo, then the last entry whose lid is 99999. A
                            // bullet_num of -1 counts as having ammo. Example: [MAIN with 0
                            // bullets, SE with 5, lid 99999] selects index 1.
                            var _bullet_temp = -1;
                            var _laser_temp = -1;
                            var _shell_temp = -1;
                            var _nonweapon_temp = -1;

                            var loopcounter = 0;
                            if (pww.weaponStat.Count != 0)
                            {
                                foreach (var p in pww.weaponStat)
                                {
                                    //バルカン砲が付いていたら、先制判定を行う(装備が後ろにあっても優先するので、繰り返し回数が先行してしまうが・・・)
                                    if (p.kind == (int)WP_KIND.WK_VICE)
                                    {
                                        // Only the first vice weapon in list order is kept, and
                                        // later ones do not replace it.
                                        if (_laser_temp == -1)
                                        {
                                            _laser_temp = loopcounter;
                                        }
                                    }
                                    if (p.kind == (int)WP_KIND.WK_MAIN)
                                    {
                                        if (_bullet_temp == -1)
                                        {
                                            //弾が最大であるか、弾が補充分ある
                                            if (p.bullet_num == -1 || p.bullet_num > 0)
                                            {
                                                _bullet_temp = loopcounter;
                                            }
                                        }
                                    }
                                    //砲撃が付いていたら、先制判定を行う(装備が後ろにあっても優先するので、繰り返し回数が先行してしまうが・・・)
                                    if (p.kind == (int)WP_KIND.WK_SE)
                                    {
                                        if (_shell_temp == -1)
                                        {
                                            //弾が最大であるか、弾が補充分ある
                                            if (p.bullet_num == -1 || p.bullet_num > 0)
                                            {
                                                _shell_temp = loopcounter;
                                            }
                                        }
                                    }

                                    //弾を積んでいなければ、生身で攻撃
                                    if (p.lid == 99999)
                                    {
                                        // Unlike the other kinds, this is overwritten on every
                                        // match, so the last lid 99999 entry in the list is used.
                                        _nonweapon_temp = loopcounter;
                                    }
                                    loopcounter++;
                                }
                                //機銃が付いていたら機銃を積んでいなくても、優先的に機銃攻撃する
                                if (_laser_temp != -1)
                                {
                                    // A vice weapon wins even when a main gun still has ammo,
                                    // because it is tested first.
                                    pww.selectWeapon = _laser_temp;
                                }
                                else if (_bullet_temp != -1)
                                {
                                    pww.selectWeapon = _bullet_temp;
                                }
                                else if (_shell_temp != -1)
                                {
                                    pww.selectWeapon = _shell_temp;
                                }
                                else
                                {
                                    pww.selectWeapon = _nonweapon_temp;
                                }
                            }
                        }
                        else if (pww.weaponStat.Count != 0)
                        {
                            // Non-tank allies fight with their first weapon on a plain attack,
                            // whatever was selected before.
                            pww.selectWeapon = 0;
                        }

                        //戦闘行動時の処理
                        //武器の選択をする
                        //武器を構え直すか
                        param_set(pww);
                        // The first selector is fixed at 1, and the second is read from the weapon
                        // chosen above.
                        targetType = 1;
                        //選択するもの
                        targetType2 = pww.weaponStat[pww.selectWeapon].attack_target_type;

                        //乱数で連撃の回数を決定
                        //Oより小さかったら1にする
                        repeat_count = pww.weaponStat[pww.selectWeapon].attack_count_max == pww.weaponStat[pww.selectWeapon].attack_count_min ? pww.weaponStat[pww.selectWeapon].attack_count_min : (int)(randRange(0, 9999) % (pww.weaponStat[pww.selectWeapon].attack_count_max - pww.weaponStat[pww.selectWeapon].attack_count_min)) + pww.weaponStat[pww.selectWeapon].attack_count_min;
                        // Same min/max roll as in the confused path, taken from the weapon just
                        // chosen.
                        if (repeat_count <= 0)
                        {
                            repeat_count = 1;
                        }

                        //ターゲット初期化
                        target = -1;

                        break;

                    //基本行動
                    case 1:
                        //武器の選択をする
							MLDebug.Action(() => { });
							// Basic action keeps the currently selected weapon instead of
							// re-picking it and records bid 1. The caller's target is not reset,
							// so it reaches tgListMake.
							pww.bid = 1;
							pww.battle_id = "";
							pww.pattern_id = "";
						MLDebug.Action(() => { });
						param_set(pww);
							MLDebug.Action(() => { });
						//武器を構え直すか
							targetType = 1;

						// The target type follows whatever weapon the unit has selected at this
						// point.
						targetType2 = pww.weaponStat[pww.selectWeapon].attack_target_type;

                        //乱数で連撃の回数を決定
                        //Oより小さかったら1にする
						repeat_count = pww.weaponStat[pww.selectWeapon].attack_count_max == pww.weaponStat[pww.selectWeapon].attack_count_min ? pww.weaponStat[pww.selectWeapon].attack_count_min : (int)(randRange(0, 9999) % (pww.weaponStat[pww.selectWeapon].attack_count_max - pww.weaponStat[pww.selectWeapon].attack_count_min)) + pww.weaponStat[pww.selectWeapon].attack_count_min;
                        if (repeat_count <= 0)
                        {
                            repeat_count = 1;
                        }

						break;

					//防御
					case 3:
						MLDebug.Action(() => { });
						//防御効果増大
						if (pww.ride)
                        {
                            // Guard sets defMull to 2 on the unit actually acting, the tank when
                            // riding, and calls skill_calc after the change. GUARD is logged under
                            // that unit's index.
                            tankList[speedList[turnCount].index].defMull = 2;
                            tankList[speedList[turnCount].index].skill_calc();
                            logList.Add(new LOG_LIST() { unit_id = tankList[speedList[turnCount].index].index, param = LP.GUARD });
                        }
                        else
                        {
                            playerList[speedList[turnCount].index].defMull = 2;
                            playerList[speedList[turnCount].index].skill_calc();
                            logList.Add(new LOG_LIST() { unit_id = playerList[speedList[turnCount].index].index, param = LP.GUARD });
                        }

                        param_set(pww);

                        // paramchk skips CastError. On this path attackOrder is not set to -1 and
                        // the weapon is not restored.
                        goto paramchk;
                    //必殺技
                    //アイテム
                    //砲撃
                    case 2:
                    case 4:
                    case 5:
                        // Skills, items and shells start at one hit. Some skill cases and the
                        // shell lookup replace this value.
                        repeat_count = 1;

                        //武器をセット
                        if (cmd == 2)
                        {
                            // nuu is the skill owner. For a tank it is the rider's playerList
                            // entry with the same index. skillEntry is read from nuu, while
                            // weapons and battle ids are written to pww.
                            var nuu = pww;
                            //乗り物だったら処理を入れ替える（pwwの部分だけ）
                            if (pww.memberType == UNIT_TYPE.TANK)
                            {
                                nuu = playerList[pww.index];
                            }
                            MLDebug.Action(() => { });

                            param_set(pww);
                            // Each effect id listed below has its own setup and jumps to
                            // charaAttack or CastError. Any other id leaves the switch and falls
                            // into the generic setup after it.
                            switch (nuu.skillEntry[param].effect_id)
                            {
                                case "multiple_attack":
                                    // attack_count takes the skill's val, so the whole pass of
                                    // target building and hitting repeats. Example: val 3 with a
                                    // weapon rolling 2 hits gives three passes of two hits on each
                                    // target.
                                    attack_count = nuu.skillEntry[param].val;
                                    nuu.skillEntry[param].count--;
                                    MLDebug.Action(() => { });

                                    param_set(pww);

                                    targetType = 1;
                                    targetType2 = pww.weaponStat[pww.selectWeapon].attack_target_type;

                                    //乱数で連撃の回数を決定
                                    //Oより小さかったら1にする
                                    repeat_count = pww.weaponStat[pww.selectWeapon].attack_count_max == pww.weaponStat[pww.selectWeapon].attack_count_min ? pww.weaponStat[pww.selectWeapon].attack_count_min : (int)(randRange(0, 9999) % (pww.weaponStat[pww.selectWeapon].attack_count_max - pww.weaponStat[pww.selectWeapon].attack_count_min)) + pww.weaponStat[pww.selectWeapon].attack_count_min;
                                    if (repeat_count <= 0)
                                    {
                                        repeat_count = 1;
                                    }
                                    // splitOff is raised for this multiple_attack cast.
                                    splitOff = true;
                                    goto charaAttack;

                                case "atk_equip_weapon_sub_all":
                                    if (pww.memberType == UNIT_TYPE.TANK)
                                    {
                                        // Builds one attack_base entry per WK_VICE weapon, each
                                        // with its own rolled hit count, and the loop at
                                        // execattack fires them in list order. Example: vice
                                        // weapons at indices 1 and 3, each with min 1 and max 1,
                                        // give entries (1, 1) and (3, 1). Non-tank users skip this
                                        // setup and reach charaAttack with attack_base empty, so a
                                        // single default entry is used later.
                                        int tempNum = 0;
                                        foreach (var weapon in pww.weaponStat)
                                        {
                                            if (weapon.kind == (int)WP_KIND.WK_VICE)
                                            {
                                                var v = weapon.attack_count_max - weapon.attack_count_min;

                                                if (v == 0)
                                                {
                                                    // Equal min and max give that exact count with no
                                                    // draw.
                                                    repeat_count = weapon.attack_count_min;
                                                }
                                                else
                                                {
                                                    repeat_count = (int)(randRange(0, 9999) % v) + weapon.attack_count_min;
                                                }
                                                if (repeat_count == 0)
                                                {
                                                    repeat_count = 1;
                                                }
                                                attack_base.Add(new ATTACK_LIST() { selectWeapon = tempNum, count = repeat_count });
                                            }
                                            tempNum++;
                                        }
                                        targetType = 1;
                                        target = -1;
                                        splitOff = true;
                                        // The skill use is spent once per cast, however many
                                        // weapons fire.
                                        nuu.skillEntry[param].count -= 1;
                                    }

                                    goto charaAttack;

                                case "atk_equip_weapon_main_all":
                                    if (pww.memberType == UNIT_TYPE.TANK)
                                    {
                                        // Same construction as the vice version but over WK_MAIN
                                        // weapons. Ammo is not checked here; it is checked and
                                        // spent per pass in the attack loop.
                                        int tempNum = 0;
                                        foreach (var weapon in pww.weaponStat)
                                        {
                                            if (weapon.kind == (int)WP_KIND.WK_MAIN)
                                            {
                                                var v = weapon.attack_count_max - weapon.attack_count_min;

                                                if (v == 0)
                                                {
                                                    repeat_count = weapon.attack_count_min;
                                                }
                                                else
                                                {
                                                    repeat_count = (int)(randRange(0, 9999) % v) + weapon.attack_count_min;
                                                }
                                                if (repeat_count == 0)
                                                {
                                                    repeat_count = 1;
                                                }
                                                attack_base.Add(new ATTACK_LIST() { selectWeapon = tempNum, count = repeat_count });
                                            }
                                            tempNum++;
                                        }
                                        targetType = 1;
                                        target = -1;
                                        splitOff = true;
                                        nuu.skillEntry[param].count -= 1;
                                    }

                                    goto charaAttack;

                                case "atk_equip_weapon_se_all":
                                    if (pww.memberType == UNIT_TYPE.TANK)
                                    {
                                        // Same construction over WK_SE weapons. Here a roll of
                                        // zero or less is raised to one hit.
                                        int tempNum = 0;
                                        foreach (var weapon in pww.weaponStat)
                                        {
                                            if (weapon.kind == (int)WP_KIND.WK_SE)
                                            {
                                                var v = weapon.attack_count_max - weapon.attack_count_min;

                                                if (v == 0)
                                                {
                                                    repeat_count = weapon.attack_count_min;
                                                }
                                                else
                                                {
                                                    repeat_count = (int)(randRange(0, 9999) % v) + weapon.attack_count_min;
                                                }
                                                if (repeat_count <= 0)
                                                {
                                                    repeat_count = 1;
                                                }
                                                attack_base.Add(new ATTACK_LIST() { selectWeapon = tempNum, count = repeat_count });
                                            }
                                            tempNum++;
                                        }
                                        targetType = 1;
                                        target = -1;
                                        splitOff = true;
                                        nuu.skillEntry[param].count -= 1;
                                    }

                                    goto charaAttack;

                                case "atk_equip_weapon_tank_all":
                                    if (pww.memberType == UNIT_TYPE.TANK)
                                    {
                                        // Collects every weapon except lid 99999 entries and those
                                        // with bullet_num 0; -1 counts as available. Example:
                                        // [MAIN with 3 bullets, SE with 0, VICE with -1] gives
                                        // entries for indices 0 and 2.
                                        int tempNum = 0;
                                        foreach (var weapon in pww.weaponStat)
                                        {
                                            if (weapon.lid != 99999)
                                            {
                                                //弾切れじゃなかったら
                                                if (weapon.bullet_num == -1 || weapon.bullet_num > 0)
                                                {
                                                    var v = weapon.attack_count_max - weapon.attack_count_min;

                                                    if (v == 0)
                                                    {
                                                        repeat_count = weapon.attack_count_min;
                                                    }
                                                    else
                                                    {
                                                        repeat_count = (int)(randRange(0, 9999) % v) + weapon.attack_count_min;
                                                    }
                                                    if (repeat_count <= 0)
                                                    {
                                                        repeat_count = 1;
                                                    }
                                                    attack_base.Add(new ATTACK_LIST() { selectWeapon = tempNum, count = repeat_count });
                                                }
                                            }
                                            tempNum++;
                                        }
                                        targetType = 1;
                                        target = -1;
                                        splitOff = true;
                                        nuu.skillEntry[param].count -= 1;
                                    }

                                    goto charaAttack;

                                case "atk_equip_weapon_all":
                                    //全部攻撃
                                    if (!pww.ride)
                                    {
                                        // A non-riding user fires every weapon in its list, with
                                        // no kind, lid or ammo filter. A riding user gets no
                                        // entries, and the cast ends at CastError without spending
                                        // the skill.
                                        int tempNum = 0;
                                        foreach (var weapon in pww.weaponStat)
                                        {
                                            var v = weapon.attack_count_max - weapon.attack_count_min;

                                            if (v == 0)
                                            {
                                                repeat_count = weapon.attack_count_min;
                                            }
                                            else
                                            {
                                                repeat_count = (int)(randRange(0, 9999) % v) + weapon.attack_count_min;
                                            }
                                            if (repeat_count <= 0)
                                            {
                                                repeat_count = 1;
                                            }
                                            attack_base.Add(new ATTACK_LIST() { selectWeapon = tempNum, count = repeat_count });
                                            tempNum++;
                                        }
                                        targetType = 1;
                                        target = -1;
                                        splitOff = true;
                                        nuu.skillEntry[param].count -= 1;
                                    }
                                    else
                                    {
                                        param_set(pww);
                                        goto CastError;
                                    }
                                    goto charaAttack;

                                case "atk_equip_weapon_sub_select_up_damage":

									MLDebug.Action(() => { });
									// If the current weapon is not a vice weapon, the first vice
									// weapon in the list is selected and WEAPONSEL is logged. When
									// none exists, the kind test below fails and the cast ends at
									// CastError without spending the use.
									if (pww.weaponStat[pww.selectWeapon].kind != (int)WP_KIND.WK_VICE)
									{
										int idx = pww.weaponStat.FindIndex(i => i.kind == (int)WP_KIND.WK_VICE);
										if (idx != -1)
										{
											pww.selectWeapon = idx;
											logList.Add(new LOG_LIST() { unit_id = pww.index, param = LP.WEAPONSEL, p1 = pww.selectWeapon });
										}
									}

									if (pww.weaponStat[pww.selectWeapon].kind == (int)WP_KIND.WK_VICE)
									{
										// A count of -1 is left untouched, so such a skill is
										// never used up.
										if (nuu.skillEntry[param].count != -1)
										{
											nuu.skillEntry[param].count -= 1;
										}
									}
									else
									{
										goto CastError;
									}
									// The skill's sid and effect id are stored on pww, which
									// battleCalc receives for every hit.
									pww.battle_id = nuu.skillEntry[param].sid;
                                    pww.pattern_id = nuu.skillEntry[param].effect_id;
                                    targetType = 1;

                                    targetType2 = pww.weaponStat[nuu.selectWeapon].attack_target_type;
                                    goto charaAttack;

                                case "atk_equip_weapon_main_select_up_damage":

									MLDebug.Action(() => { });
									// Same switching as the vice version but for WK_MAIN. A unit
									// with no main weapon ends at CastError without spending the
									// use.
									if (pww.weaponStat[pww.selectWeapon].kind != (int)WP_KIND.WK_MAIN)
									{
										int idx = pww.weaponStat.FindIndex(i => i.kind == (int)WP_KIND.WK_MAIN);
										if (idx != -1)
										{
											pww.selectWeapon = idx;
											logList.Add(new LOG_LIST() { unit_id = pww.index, param = LP.WEAPONSEL, p1 = pww.selectWeapon });
										}
									}

									if (pww.weaponStat[pww.selectWeapon].kind == (int)WP_KIND.WK_MAIN)
                                    {
                                        if (nuu.skillEntry[param].count != -1)
                                        {
                                            nuu.skillEntry[param].count -= 1;
                                        }
                                    }
                                    else
                                    {
                                        goto CastError;
                                    }
                                    pww.battle_id = nuu.skillEntry[param].sid;
                                    pww.pattern_id = nuu.skillEntry[param].effect_id;
                                    targetType = 1;

                                    targetType2 = pww.weaponStat[nuu.selectWeapon].attack_target_type;
                                    goto charaAttack;

                                case "atk_equip_weapon_se_select_up_damage":

									MLDebug.Action(() => { });
									// Same switching for WK_SE weapons.
									if (pww.weaponStat[pww.selectWeapon].kind != (int)WP_KIND.WK_SE)
									{
										int idx = pww.weaponStat.FindIndex(i => i.kind == (int)WP_KIND.WK_SE);
										if (idx != -1)
										{
											pww.selectWeapon = idx;
											logList.Add(new LOG_LIST() { unit_id = pww.index, param = LP.WEAPONSEL, p1 = pww.selectWeapon });
										}
									}

									if (pww.weaponStat[pww.selectWeapon].kind == (int)WP_KIND.WK_SE)
                                    {
                                        if (nuu.skillEntry[param].count != -1)
                                        {
                                            nuu.skillEntry[param].count -= 1;
                                        }
                                    }
                                    else
                                    {
                                        goto CastError;
                                    }

                                    pww.battle_id = nuu.skillEntry[param].sid;
                                    pww.pattern_id = nuu.skillEntry[param].effect_id;
                                    targetType = 1;

                                    targetType2 = pww.weaponStat[nuu.selectWeapon].attack_target_type;
                                    goto charaAttack;

                                case "atk_weapon_combat":
                                    // A count of 0 means no uses remain and cancels the cast. Only
                                    // positive counts are decremented, so -1 stays usable. The
                                    // target type follows the owner's current weapon.
                                    if (nuu.skillEntry[param].count == 0)
                                    {
                                        goto CastError;
                                    }
                                    pww.battle_id = nuu.skillEntry[param].sid;
                                    pww.pattern_id = nuu.skillEntry[param].effect_id;
                                    targetType = 1;
                                    targetType2 = nuu.weaponStat[nuu.selectWeapon].attack_target_type;
                                    if (nuu.skillEntry[param].count > 0)
                                    {
                                        nuu.skillEntry[param].count -= 1;
                                    }
                                    goto charaAttack;

                                case "atk_weapon_shoot":
                                    // Same handling as atk_weapon_combat: zero uses cancel, and
                                    // only positive counts drop.
                                    if (nuu.skillEntry[param].count == 0)
                                    {
                                        goto CastError;
                                    }

                                    pww.battle_id = nuu.skillEntry[param].sid;
                                    pww.pattern_id = nuu.skillEntry[param].effect_id;
                                    targetType = 1;
                                    targetType2 = nuu.weaponStat[nuu.selectWeapon].attack_target_type;
                                    if (nuu.skillEntry[param].count > 0)
                                    {
                                        nuu.skillEntry[param].count -= 1;
                                    }
                                    goto charaAttack;

                                case "atk_dmg_electric_combat_multi":
                                    if (nuu.skillEntry[param].count == 0)
                                    {
                                        goto CastError;
                                    }
                                    // target_all false keeps target_1 and target_2 from the skill
                                    // through the attack loop. The weapon's own target type and
                                    // hit count are therefore not applied.
                                    target_all = false;
                                    pww.battle_id = nuu.skillEntry[param].sid;
                                    pww.pattern_id = nuu.skillEntry[param].effect_id;
                                    targetType = nuu.skillEntry[param].target_1;
                                    targetType2 = nuu.skillEntry[param].target_2;

                                    if (nuu.skillEntry[param].count > 0)
                                    {
                                        nuu.skillEntry[param].count -= 1;
                                    }
                                    goto charaAttack;

                                case "atk_dmg_fire_combat_multi":
                                case "atk_dmg_freeze_combat_multi":
                                case "atk_dmg_normal_combat_multi":
                                    // These three effect ids share the same setup as the electric
                                    // version.
                                    if (nuu.skillEntry[param].count == 0)
                                    {
                                        goto CastError;
                                    }
                                    target_all = false;
                                    pww.battle_id = nuu.skillEntry[param].sid;
                                    pww.pattern_id = nuu.skillEntry[param].effect_id;
                                    targetType = nuu.skillEntry[param].target_1;
                                    targetType2 = nuu.skillEntry[param].target_2;

                                    if (nuu.skillEntry[param].count > 0)
                                    {
                                        nuu.skillEntry[param].count -= 1;
                                    }
                                    goto charaAttack;

                                case "atk_kill_machine_vehicle":
                                    // Same setup as the combat_multi skills, with target selectors
                                    // taken from the skill entry.
                                    if (nuu.skillEntry[param].count == 0)
                                    {
                                        goto CastError;
                                    }
                                    target_all = false;
                                    pww.battle_id = nuu.skillEntry[param].sid;
                                    pww.pattern_id = nuu.skillEntry[param].effect_id;
                                    targetType = nuu.skillEntry[param].target_1;
                                    targetType2 = nuu.skillEntry[param].target_2;

                                    if (nuu.skillEntry[param].count > 0)
                                    {
                                        nuu.skillEntry[param].count -= 1;
                                    }
                                    goto charaAttack;

                                case "provoke_last":

									//ターゲット固定付与
									MLDebug.Action(() => { });
									// provokePlayer and coverPlayer are engine fields, and setting
									// one clears the other, so only one of provoke or cover is in
									// force. The cast logs ATTACK and leaves through CastError,
									// dealing no damage but still marking the turn as used.
									provokePlayer = pww.index;

                                    coverPlayer = -1;
                                    logList.Add(new LOG_LIST() { unit_id = pww.index, param = LP.ATTACK, p1 = pww.selectWeapon, p2 = cmd, p3 = param });
                                    if (nuu.skillEntry[param].count > 0)
                                    {
                                        nuu.skillEntry[param].count -= 1;
                                    }
                                    goto CastError;

                                case "cover_last":
									//味方をカバー
									MLDebug.Action(() => { });
									coverPlayer = pww.index;
                                    // coverPlayerId takes the target passed by the caller, which
                                    // is the ally being covered.
                                    coverPlayerId = target;

                                    provokePlayer = -1;
                                    logList.Add(new LOG_LIST() { unit_id = pww.index, param = LP.ATTACK, p1 = pww.selectWeapon, p2 = cmd, p3 = param });
                                    if (nuu.skillEntry[param].count > 0)
                                    {
                                        nuu.skillEntry[param].count -= 1;
                                    }
                                    goto CastError;
							}
                            // Generic setup for effect ids not listed above: zero uses cancel the
                            // cast, ids and selectors come from the skill entry, and only positive
                            // counts are decremented.
                            if (nuu.skillEntry[param].count == 0)
                            {
                                goto CastError;
                            }
                            pww.battle_id = nuu.skillEntry[param].sid;
                            pww.pattern_id = nuu.skillEntry[param].effect_id;

                            targetType = nuu.skillEntry[param].target_1;
                            targetType2 = nuu.skillEntry[param].target_2;
                            if (nuu.skillEntry[param].count > 0)
                            {
                                nuu.skillEntry[param].count -= 1;
                            }
                            // Every skill setup joins here. bwk keeps the entry index and bid the
                            // command code, and then param_set runs on pww with the weapon now
                            // selected.
                            charaAttack:
                            pww.bwk = param;
                            pww.bid = cmd;

                            //武器を構えなおす
                            param_set(pww);
                        }

                        // Items take ids and selectors from itemList[param]. A count of -1 is left
                        // as is, and any other count drops by one before targets are built, so the
                        // item is spent even if target building later finds nobody.
                        if (cmd == 4)
                        {
                            MLDebug.Action(() => { });
                            pww.bwk = param;
                            pww.bid = cmd;

                            pww.battle_id = itemList[param].sid;
                            pww.pattern_id = itemList[param].effect_id;
                            targetType = itemList[param].target_1;
                            targetType2 = itemList[param].target_2;

                            //武器を構えなおす
                            param_set(pww);

                            if (itemList[param].count != -1)
                            {
                                itemList[param].count--;
                            }

                            //死亡時に使える系列だったら、死亡者も対象にする
                            if (pww.pattern_id == "recover_sp")
                            {
                                // The listed recovery and resurrection effects set IsNoDamageHp so
                                // that dead allies stay eligible in the hit loop.
                                IsNoDamageHp = true;
                            }
                            if (pww.pattern_id == "resurrect_hp_max")
                            {
                                IsNoDamageHp = true;
                            }
                            if (pww.pattern_id == "resurrect_sp_fix")
                            {
                                IsNoDamageHp = true;
                            }
                            if (pww.pattern_id == "resurrect_sp_max")
                            {
                                IsNoDamageHp = true;
                            }
                            if (pww.pattern_id == "up_escape_per")
                            {
                                // up_escape_per replaces the item's selectors with 3 and 0.
                                targetType = 3;
                                targetType2 = 0;
                            }

                        }

                        if (cmd == 5)
                        {
                            MLDebug.Action(() => { });
                            // A shell needs a WK_MAIN weapon whose model is not "TO_tm001", and
                            // the first such weapon is chosen. For master-owned parts (mst), the
                            // model comes straight from the master parts list by sid. Otherwise it
                            // is found through the user's part by lid, then its item_id.
                            var SelectTemp = 0;
                            var SelectWeaponBackup = pww.selectWeapon;
                            pww.selectWeapon = -1;
                            foreach (var wep in pww.weaponStat)
                            {
                                if (wep.kind == (int)WP_KIND.WK_MAIN)
                                {
                                    string mdl;
                                    if (pww.weaponStat[SelectTemp].mst == true)
                                    {
                                        mdl = Global.param.master.mst_tank_parts_list[pww.weaponStat[SelectTemp].sid].model;
                                    }
                                    else
                                    {
                                        var id = Global.param.user.user_tank_parts_list[pww.weaponStat[SelectTemp].lid].item_id;
                                        mdl = Global.param.master.mst_tank_parts_list[id].model;
                                    }
                                    if (mdl != "TO_tm001")
                                    {
                                        pww.selectWeapon = SelectTemp;
                                        break;
                                    }
                                }
                                SelectTemp++;
                            }

                            // Without such a weapon, the previous selection is restored and the
                            // method returns false. The turn is not advanced and no shell is
                            // spent.
                            if (pww.selectWeapon == -1)
                            {
                                pww.selectWeapon = SelectWeaponBackup;
                                return false;
                            }
                            // WEAPONSEL is logged only when the shell forced a different weapon.
                            if (pww.selectWeapon != SelectWeaponBackup)
                            {
                                logList.Add(new LOG_LIST() { unit_id = pww.index, param = LP.WEAPONSEL, p1 = pww.selectWeapon });
                            }
                            // The TS_00011 shell fires only when randValue is at most 0.3. It then
                            // draws an id from shellList and uses that id's effect and target type
                            // from the master shell list. Otherwise the turn ends through
                            // paramchk, with no shell spent and no attack made.
                            if (pww.shellEntry[param].sid == "TS_00011")
                            {
                                var rnd = randValue();
                                if (rnd <= 0.3f)
                                {
                                    var shellnum = (int)(randRange(0, 9999) % shellList.Count);
                                    foreach (var ss in Global.param.master.mst_tank_shell_list)
                                    {
                                        if (ss.Key == shellList[shellnum])
                                        {
                                            pww.bwk = param;
                                            pww.battle_id = ss.Key;
                                            pww.pattern_id = ss.Value.tank_shell_effect_id;
                                            targetType2 = ss.Value.attack_target_type;
                                            break;
                                        }
                                    }
                                }
                                else
                                {
                                    goto paramchk;
                                }
                            }
                            else
                            {
                                //通常攻撃
                                pww.bwk = param;
                                // An ordinary shell uses its own sid and effect id, and its
                                // target_1 becomes the second selector.
                                pww.battle_id = pww.shellEntry[param].sid;
                                pww.pattern_id = pww.shellEntry[param].effect_id;
                                targetType2 = pww.shellEntry[param].target_1;
                            }
                            param_set(pww);

                            // Only counts other than -1 drop, so a -1 shell stock is never used
                            // up.
                            if (pww.shellEntry[param].count != -1)
                            {
                                pww.shellEntry[param].count--;
                            }
                            pww.bid = cmd;
                            targetType = 1;
                            // A second selector of 0 is replaced by 1 before target building.
                            if (targetType2 == 0)
                            {
                                targetType2 = 1;
                            }

                            repeat_count = 1;
                            // The hit count comes from the master entry whose key equals
                            // battle_id, using the same min/max roll as weapons. If no key
                            // matches, the count stays at 1.
                            foreach (var ss in Global.param.master.mst_tank_shell_list)
                            {
                                if (ss.Key == pww.battle_id)
                                {
                                    repeat_count = ss.Value.attack_count_max == ss.Value.attack_count_min ? ss.Value.attack_count_min : (int)(randRange(0, 9999) % (ss.Value.attack_count_max - ss.Value.attack_count_min)) + ss.Value.attack_count_min;
                                    if (repeat_count <= 0)
                                    {
                                        repeat_count = 1;
                                    }
                                    break;
                                }
                            }
                        }
                        break;

                    //逃げる
                    case 6:
                        // Success, or the engine-wide forceEscape flag, logs ESCAPE with p1 1,
                        // calls battleEndSet and jumps to notcondChk, which skips nextTurnChk.
                        // Failure logs ESCAPE without p1 and only advances the turn through
                        // paramchk.
                        if (escapePC(pww) || forceEscape)
                        {
                            MLDebug.Action(() => { });
                            logList.Add(new LOG_LIST() { unit_id = pww.index, param = LP.ESCAPE, p1 = 1 });
                            battleEndSet();
                            goto notcondChk;
                        }
                        MLDebug.Action(() => { });
                        logList.Add(new LOG_LIST() { unit_id = pww.index, param = LP.ESCAPE });
                        goto paramchk;
                    // Unknown command codes fall through to execattack with the initial selectors
                    // of 0 and one hit.
                    default:
                        break;
                }
            }
            //敵の場合
            else
            {
                if (speedList[turnCount].memberType == UNIT_TYPE.ENEMY)
                {
                    // Enemy ids start at 10, hence index - 10. Entries of other types that are
                    // neither PLAYER, TANK nor ENEMY also land in this branch and act from
                    // playerList through the same AI table.
                    pww = enemyList[speedList[turnCount].index - 10];
                    MLDebug.Action(() => { });
                }
                else
                {
                    pww = playerList[speedList[turnCount].index];

                    MLDebug.Action(() => { });
                }

                //死んでいたら、抜ける
                if (pww.dead || pww.active() == false)
                {
                    MLDebug.Action(() => { });
                    // Unlike the ally branch, a skipped AI entry advances with turnCount++
                    // directly, not through nextTurnChk.
                    turnCount++;
                    return true;
                }
                if (pww.attackOrder == -1)
                {
                    MLDebug.Action(() => { });
                    turnCount++;
                    return true;
                }
                //状態変化チェック(スリプル、麻痺、凍結、防御効果中は行動不能)
                if (abnrCheck(pww, ABNORMAL_ID.SLEEP) || abnrCheck(pww, ABNORMAL_ID.PARALYSIS) ||
                    abnrCheck(pww, ABNORMAL_ID.FROST))
                {
                    MLDebug.Action(() => { });
                    // AI units are also stopped by paralysis, and this branch does not test
                    // fightSkip.
                    nextTurnChk();
                    return true;
                }

                MLDebug.Action(() => { });
                #region _■

                // fixedPick marks a selection that the ACT_G_0064 check must not reroll; the
                // default pattern and forced picks set it. The while loop reruns the pattern
                // whenever a hiding check continues.
                var fixedPick = false;
                while (true)
                {
                    MLDebug.Action(() => { });

                    // pattern_id names the rule for picking a battleStat entry. Each rule accepts
                    // an entry only when CND_CHK passes for its battle_condition_id with the
                    // unit's hp and hp_max and its limit_count is not 0. After the allowed number
                    // of failed tries, selectBattle keeps a fallback.
                    switch (pww.pattern_id)
                    {
                        case "BHP_0000":
                            // Draws a random entry up to 12 times. With 4 entries, each try tests
                            // one of indices 0 to 3, and if all 12 tries fail, entry 0 is kept
                            // without passing the checks.
                            var helpctr = 12;
                            pww.selectBattle = 0;
                            while (helpctr > 0)
                            {
                                //条件が整うまで乱数を回す
                                var rnd = (float)Math.Round(randRange(0, 9999) % pww.battleStat.Count);

                                MLDebug.Action(() => { });

                                if (CND_CHK(pww.battleStat[(int)rnd].battle_condition_id, pww.hp,
                                    pww.hp_max) && pww.battleStat[(int)rnd].limit_count != 0)
                                {
                                    pww.selectBattle = (int)rnd;
                                    break;
                                }
                                helpctr -= 1;
                                MLDebug.Action(() => { });
                            }
                            MLDebug.Action(() => { });
                            goto battleCalc;

                        case "BHP_0001":
                            // One weight per entry is taken from the front of the table. Their sum
                            // is cached in bwk the first time bwk is 0 and persists across turns.
                            // With 3 entries, bwk = 96 + 72 + 48 = 216.
                            var queue_0001 = new[] { 96, 72, 48, 24, 12, 4 };
                            if (pww.bwk == 0)
                            {
                                for (int i = 0; i < pww.battleStat.Count; i++)
                                {
                                    pww.bwk += queue_0001[i];
                                }
                            }
                            var idx = 0;
                            helpctr = 12;
                            pww.selectBattle = 0;
                            while (helpctr > 0)
                            {
                                //条件が整うまで乱数を回す
                                var rnd = randValue();

                                // Entries are visited in order from 0, wrapping after the last.
                                // Each is accepted when randValue falls below its share, for
                                // example 96 / 216 ≈ 0.44 for entry 0. Twelve failed visits leave
                                // entry 0.
                                if (rnd >= (queue_0001[idx] / (float)pww.bwk) ||
                                    !CND_CHK(pww.battleStat[idx].battle_condition_id, pww.hp,
                                                pww.hp_max) ||
                                    pww.battleStat[idx].limit_count == 0)
                                {
                                    idx++;
                                    if (idx >= pww.battleStat.Count)
                                    {
                                        idx = 0;
                                    }

                                    helpctr -= 1;
                                    MLDebug.Action(() => { });
                                    continue;
                                }

                                pww.selectBattle = idx;
                                break;
                            }
                            MLDebug.Action(() => { });
                            goto battleCalc;

                        case "BHP_0002":
                            // Same walk as BHP_0001 with a steeper table. With 3 entries the sum
                            // is 128 + 64 + 32 = 224, so entry 0 is accepted with chance 128 / 224
                            // ≈ 0.57 on each visit.
                            var queue_0002 = new[] { 128, 64, 32, 20, 10, 2 };

                            if (pww.bwk == 0)
                            {
                                for (int i = 0; i < pww.battleStat.Count; i++)
                                {
                                    pww.bwk += queue_0002[i];
                                }
                            }

                            idx = 0;
                            helpctr = 12;
                            pww.selectBattle = 0;
                            while (helpctr > 0)
                            {
                                //条件が整うまで乱数を回す
                                var rnd = randValue();

                                if (rnd >= (queue_0002[idx] / (float)pww.bwk) ||
                                    !CND_CHK(pww.battleStat[idx].battle_condition_id, pww.hp, pww.hp_max) ||
                                    pww.battleStat[idx].limit_count == 0)
                                {
                                    idx++;
                                    if (idx >= pww.battleStat.Count)
                                    {
                                        idx = 0;
                                    }

                                    helpctr -= 1;
                                    MLDebug.Action(() => { });
                                    continue;
                                }

                                pww.selectBattle = idx;
                                break;
                            }
                            MLDebug.Action(() => { });
                            goto battleCalc;

                        case "BHP_0003":
                            // The first weight is 0, so entry 0 is never drawn by chance. Instead,
                            // it is taken outright whenever idx is 0 and its checks pass. With 3
                            // entries, bwk = 0 + 128 + 64 = 192.
                            var queue_0003 = new[] { 0, 128, 64, 32, 20, 12 };
                            if (pww.bwk == 0)
                            {
                                for (int i = 0; i < pww.battleStat.Count; i++)
                                {
                                    pww.bwk += queue_0003[i];
                                }
                            }
                            idx = 0;

                            helpctr = 12;
                            pww.selectBattle = 0;
                            while (helpctr > 0)
                            {
                                //条件が整うまで乱数を回す
                                //最初は100%
                                if (idx == 0)
                                {
                                    if (!CND_CHK(pww.battleStat[idx].battle_condition_id, pww.hp, pww.hp_max) ||
                                        pww.battleStat[idx].limit_count == 0)
                                    {
                                        idx++;
                                        if (idx >= pww.battleStat.Count)
                                        {
                                            idx = 0;
                                        }

                                        helpctr -= 1;
                                        MLDebug.Action(() => { });
                                        continue;
                                    }
                                    pww.selectBattle = idx;
                                    break;
                                }

                                var rnd = randValue();

                                // Past entry 0 the walk is weighted as in BHP_0001. Entry 1 of
                                // three is accepted with chance 128 / 192 ≈ 0.67, and wrapping
                                // back to 0 tests entry 0 outright again.
                                if (rnd >= (queue_0003[idx] / (float)pww.bwk) ||
                                    !CND_CHK(pww.battleStat[idx].battle_condition_id, pww.hp, pww.hp_max) ||
                                    pww.battleStat[idx].limit_count == 0)
                                {
                                    idx++;
                                    if (idx >= pww.battleStat.Count)
                                    {
                                        idx = 0;
                                    }

                                    helpctr -= 1;
                                    MLDebug.Action(() => { });
                                    continue;
                                }

                                pww.selectBattle = idx;
                                break;
                            }
                            MLDebug.Action(() => { });
                            goto battleCalc;

                        case "BHP_0004":
                            // Round robin, with bwk kept on the unit as the cursor. Each try takes
                            // the entry at bwk and advances it, wrapping to 0 at the count. For
                            // example, with 3 entries and bwk 2, entry 2 is tried and bwk becomes
                            // 0.
                            helpctr = 12;
                            pww.selectBattle = 0;
                            while (helpctr > 0)
                            {
                                //条件が整うまで配列を回す
                                pww.selectBattle = pww.bwk;
                                pww.bwk++;
                                if (pww.bwk == pww.battleStat.Count)
                                {
                                    pww.bwk = 0;
                                }
                                if (CND_CHK(pww.battleStat[pww.selectBattle].battle_condition_id, pww.hp, pww.hp_max) &&
                                    pww.battleStat[pww.selectBattle].limit_count != 0)
                                {
                                    break;
                                }
                                // Failed entries are skipped for up to 12 tries. When all fail,
                                // selectBattle is left at the last entry tried, not at 0.
                                helpctr -= 1;
                                MLDebug.Action(() => { });
                            }
                            MLDebug.Action(() => { });
                            goto battleCalc;

                        case "BHP_0005":
                            // Entries are used in pairs (bwk*2, bwk*2+1). Each try tests the first
                            // with chance 0.6875 and, in a separate draw, the second with chance
                            // 0.3125 when it exists. After 12 failures the first of the pair is
                            // taken.
                            if (pww.btbl.Count == 0)
                            {
                                pww.btbl.Add(0);
                            }
                            idx = 0;

                            helpctr = 12;
                            pww.selectBattle = 0;
                            while (helpctr > 0)
                            {
                                //条件が整うまで乱数を回す
                                if (randValue() < 0.6875f)
                                {
                                    pww.selectBattle = pww.bwk * 2;
                                    if (CND_CHK(pww.battleStat[pww.selectBattle].battle_condition_id, pww.hp,
                                            pww.hp_max) && pww.battleStat[pww.selectBattle].limit_count != 0)
                                    {
                                        break;
                                    }
                                }
                                if (randValue() < 0.3125f && pww.bwk * 2 + 1 < pww.battleStat.Count)
                                {
                                    pww.selectBattle = pww.bwk * 2 + 1;
                                    if (CND_CHK(pww.battleStat[pww.selectBattle].battle_condition_id, pww.hp,
                                            pww.hp_max) && pww.battleStat[pww.selectBattle].limit_count != 0)
                                    {
                                        break;
                                    }
                                }
                                helpctr -= 1;
                                if (helpctr <= 0)
                                {
                                    pww.selectBattle = pww.bwk * 2;

                                    MLDebug.Action(() => { });
                                }
                            }
                            // The pair advances once per turn and wraps. With 5 entries the pairs
                            // run (0, 1), (2, 3), (4), then back to (0, 1).
                            pww.bwk++;
                            if (pww.bwk * 2 >= pww.battleStat.Count)
                            {
                                pww.bwk = 0;
                            }

                            MLDebug.Action(() => { });
                            goto battleCalc;

                        case "BHP_0006":
                            // Shuffled cycle. When bwk is 0, btbl is filled with 0 to count-1 and
                            // reordered by 20 random swaps, and bwk then acts as a one-based
                            // cursor into btbl. Up to 10 tries are made, and if all fail the last
                            // entry tried remains.
                            helpctr = 10;
                            pww.selectBattle = 0;
                            while (helpctr > 0)
                            {
                                //条件が整うまで配列を回す
                                if (pww.bwk == 0)
                                {
                                    pww.btbl.Clear();
                                    for (int i = 0; i < pww.battleStat.Count; i++)
                                    {
                                        pww.btbl.Add(i);
                                    }
                                    for (int i = 0; i < 20; i++)
                                    {
                                        var p1 = (int)(randRange(0, 9999) % pww.battleStat.Count);
                                        var p2 = (int)(randRange(0, 9999) % pww.battleStat.Count);

                                        var p3 = pww.btbl[p1];
                                        pww.btbl[p1] = pww.btbl[p2];
                                        pww.btbl[p2] = p3;
                                        pww.bwk = 6;
                                    }
                                    pww.bwk = 1;
                                    pww.selectBattle = pww.btbl[0];
                                }
                                else
                                {
                                    // Each try takes btbl[bwk - 1] and advances bwk, wrapping to 1
                                    // rather than 0. The order is therefore shuffled only once per
                                    // unit and then repeated.
                                    pww.selectBattle = pww.btbl[pww.bwk - 1];
                                }
                                pww.bwk++;
                                if (pww.bwk > pww.battleStat.Count)
                                {
                                    pww.bwk = 1;
                                }
                                if (CND_CHK(pww.battleStat[pww.selectBattle].battle_condition_id, pww.hp,
                                    pww.hp_max) && pww.battleStat[pww.selectBattle].limit_count != 0)
                                {
                                    break;
                                }
                                helpctr -= 1;
                                if (helpctr <= 0)
                                {
                                    MLDebug.Action(() => { });
                                }
                            }
                            MLDebug.Action(() => { });
                            goto battleCalc;

                        case "BHP_0007":// BHP_0001 ～BHP_0002におまかせ
                            // bwk counts this unit's turns under this pattern. Turns 0 and 1 use
                            // the BHP_0002 weights, turns 2 and 3 the BHP_0001 weights, and later
                            // turns the uniform draw of BHP_0000. The sum lives in the local
                            // totalLimit, leaving bwk free for counting.
                            int totalLimit = 0;
                            if (pww.bwk < 2)
                            {
                                var queue_0007 = new[] { 128, 64, 32, 20, 10, 2 };
                                for (idx = 0; idx < pww.battleStat.Count; idx++)
                                {
                                    totalLimit += queue_0007[idx];
                                }
                                idx = 0;

                                helpctr = 12;
                                pww.selectBattle = 0;
                                while (helpctr > 0)
                                {
                                    //条件が整うまで乱数を回す
                                    var rnd = randValue();

                                    // On the first or second turn with 3 entries, totalLimit is
                                    // 224 and entry 0 is accepted with chance 128 / 224. On the
                                    // third turn it becomes 96 / 216.
                                    if (rnd >= (queue_0007[idx] / (float)totalLimit) ||
                                        !CND_CHK(pww.battleStat[idx].battle_condition_id, pww.hp,
                                                pww.hp_max) ||
                                        pww.battleStat[idx].limit_count == 0)
                                    {
                                        idx++;
                                        if (idx >= pww.battleStat.Count)
                                        {
                                            idx = 0;
                                        }

                                        helpctr -= 1;
                                        MLDebug.Action(() => { });
                                        continue;
                                    }

                                    pww.selectBattle = idx;
                                    break;
                                }
                            }
                            else if (pww.bwk < 4)
                            {
                                var queue_0008 = new[] { 96, 72, 48, 24, 12, 4 };

                                for (idx = 0; idx < pww.battleStat.Count; idx++)
                                {
                                    totalLimit += queue_0008[idx];
                                }
                                idx = 0;

                                helpctr = 12;
                                pww.selectBattle = 0;
                                while (helpctr > 0)
                                {
                                    //条件が整うまで乱数を回す
                                    var rnd = randValue();

                                    if (rnd >= (queue_0008[idx] / (float)totalLimit) ||
                                        !CND_CHK(pww.battleStat[idx].battle_condition_id, pww.hp,
                                                pww.hp_max) ||
                                        pww.battleStat[idx].limit_count == 0)
                                    {
                                        idx++;
                                        if (idx >= pww.battleStat.Count)
                                        {
                                            idx = 0;
                                        }

                                        helpctr -= 1;
                                        MLDebug.Action(() => { });
                                        continue;
                                    }

                                    pww.selectBattle = idx;
                                    break;
                                }
                            }

                            else
                            {
                                helpctr = 12;
                                pww.selectBattle = 0;
                                while (helpctr > 0)
                                {
                                    //条件が整うまで乱数を回す
                                    var rnd = (float)Math.Round(randRange(0, 9999) % pww.battleStat.Count);

                                    MLDebug.Action(() => { });

                                    if (CND_CHK(pww.battleStat[(int)rnd].battle_condition_id, pww.hp,
                                        pww.hp_max) && pww.battleStat[(int)rnd].limit_count != 0)
                                    {
                                        pww.selectBattle = (int)rnd;
                                        break;
                                    }
                                    helpctr -= 1;
                                    MLDebug.Action(() => { });
                                }
                            }
                            // bwk advances every turn, moving the unit from one phase to the next.
                            pww.bwk++;
                            MLDebug.Action(() => { });

                            // break leaves the switch and reaches battleCalc, as the goto does in
                            // the other cases.
                            break;

                        default:
                            // Patterns not listed keep the selectBattle left from before and mark
                            // the pick as fixed.
                            fixedPick = true;
                            break;
                    }

                    battleCalc:

                    //決められた行動があったら、上書き
                    if (param == -1 && target == -1)
                    {
                        // With param and target both -1, the caller forces cmd as the entry index.
                        // For example, cmd 2 with 4 entries selects entry 2, while cmd 5 with 4
                        // entries falls back to entry 0. An exhausted limit_count of 0 is raised
                        // to 1 so the enemy limit check below lets the action run once.
                        fixedPick = true;
                        if (pww.battleStat.Count > cmd)
                        {
                            pww.selectBattle = cmd;
                            if (pww.battleStat[pww.selectBattle].limit_count == 0)
                            {
                                pww.battleStat[pww.selectBattle].limit_count++;
                            }
                        }
                        else
                        {
                            pww.selectBattle = 0;
                        }
                    }

                    //隠れ状態チェック 光
                    if (pww.battleStat[pww.selectBattle].battle_action_id == "ACT_G_0062" && pww.bHide != 0)
                    { continue; }

                    //闇
                    if (pww.battleStat[pww.selectBattle].battle_action_id == "ACT_G_0063" && pww.bHide != 0)
                    { continue; }

                    //パーフェクトステルス(逃げないとかえられない)
                    if (pww.battleStat[pww.selectBattle].battle_action_id == "ACT_G_0064")
                    {
                        // ACT_G_0062 and ACT_G_0063 are rerolled through continue while bHide is
                        // nonzero. ACT_G_0064 is rerolled while bHide is 0, unless the pick was
                        // fixed.
                        if (pww.bHide == 0 && !fixedPick)
                        {
                            continue;
                        }
                    }
                    else// 逃げないと隠れ状態は解除される
                    {
                        if (pww.bHide > 0)
                        {
                            // Any other action while hidden cancels the turn. The message comes
                            // from msgList, chosen by whichever of ACT_G_0062 or ACT_G_0063
                            // appears first in the table; it is logged after a COMBAT entry with
                            // p1 -1, and the method exits through CastError. move stays empty if
                            // neither id is present.
                            var move = string.Empty;
                            foreach (var ba in pww.battleStat)
                            {
                                if (ba.battle_action_id == "ACT_G_0062"){ move = msgList[5]; break; }
                                if (ba.battle_action_id == "ACT_G_0063") { move = msgList[6]; break; }
                            }
                            logList.Add(new LOG_LIST() { unit_id = pww.index, param = LP.COMBAT, p1 = -1 });
                            logList.Add(new LOG_LIST() { unit_id = pww.index, param = LP.MESSAGE, s1 = move });
                            goto CastError;
                        }
                    }

                    break;
                }
                #endregion

                //武器を構えなおす
                param_set(pww);

                if (speedList[turnCount].memberType == UNIT_TYPE.ENEMY)
                {
                    // For ENEMY entries a limit_count of -1 is never counted down. A count of 0
                    // cancels the action through CastError, with extra COMBAT and INCREASE logs
                    // for ACT_G_0017. Any other value drops by one, so a limit of 2 runs now and
                    // leaves 1.
                    if (pww.memberType == UNIT_TYPE.ENEMY && pww.battleStat[pww.selectBattle].limit_count != -1)
                    {
                        if (pww.battleStat[pww.selectBattle].limit_count == 0)
                        {
                            if (pww.battleStat[pww.selectBattle].battle_action_id == "ACT_G_0017")
                            {
                                logList.Add(new LOG_LIST() { unit_id = pww.index, param = LP.COMBAT, p1 = 2 });
                                logList.Add(new LOG_LIST() { unit_id = pww.index, param = LP.INCREASE });
                            }
                            else
                            {
                                MLDebug.Action(() => { });
                            }
                            goto CastError;
                        }
                        pww.battleStat[pww.selectBattle].limit_count--;

                        MLDebug.Action(() => { });
                    }

                    // Both selectors come from the master battle action list entry for the chosen
                    // action id.
                    targetType = Global.param.master.mst_battle_action_list[pww.battleStat[pww.selectBattle].battle_action_id]
                            .target_type_1;
                    targetType2 = Global.param.master.mst_battle_action_list[pww.battleStat[pww.selectBattle].battle_action_id]
                            .target_type_2;

                    //攻撃回数
                    var actionCount = Global.param.master.mst_battle_action_list[
                            pww.battleStat[pww.selectBattle].battle_action_id].action_count;
                    //攻撃回数に「,」がついていたら乱数
                    if (actionCount.Contains(","))
                    {
                        // action_count is a string. "a,b" rolls a through b-1 with the same modulo
                        // draw, so "2,4" gives v1 2, v2 4 and a count of 2 or 3. Only the first
                        // two values are read.
                        var v1 = -1;
                        var v2 = 0;
                        foreach (var actionval in actionCount.Split(','))
                        {
                            if (v1 == -1)
                            {
                                v1 = int.Parse(actionval);
                            }
                            else
                            {
                                v2 = int.Parse(actionval);
                                break;
                            }
                        }
                        repeat_count = (int)(randRange(0, 9999) % (v2 - v1)) + v1;
                        if (repeat_count <= 0)
                        {
                            repeat_count = 1;
                        }
                    }
                    else
                    {
                        // A value without a comma is parsed and used as the hit count as it
                        // stands.
                        repeat_count = int.Parse(actionCount);
                    }
                    target = -1;
                }
                //攻撃行動だったら、武器変更なし
                else if (pww.battleStat[pww.selectBattle].battle_action_id == "ACT_G_0002")
                {
                    // Non-enemy AI units choosing ACT_G_0002 attack with their first weapon. The
                    // hit count is rolled only when the spread exceeds 1, so min 1 max 2 stays at
                    // 1, while min 1 max 4 gives 1 to 3.
                    MLDebug.Action(() => { });
                    if (pww.weaponStat.Count > 0)
                    {
                        repeat_count = 1;
                        if (pww.weaponStat[0].attack_count_max - pww.weaponStat[0].attack_count_min > 1)
                        {
                            repeat_count = (int)(randRange(0, 9999) % (pww.weaponStat[0].attack_count_max - pww.weaponStat[0].attack_count_min))
                                + pww.weaponStat[0].attack_count_min;
                        }

                        MLDebug.Action(() => { });

                        #region 攻撃の追加

                        // Looks up up_attack_count with skill_player_search. When randValue, keyed
                        // by that id and the skill's count, falls below val / 100, attack_count
                        // becomes 2, or 3 on a further 0.5 draw. For example, val 40 succeeds on a
                        // draw under 0.4. The use count drops only when positive, and a SKILL log
                        // with p1 1 records the trigger.
                        var sk = skill_player_search("up_attack_count");
                        if (sk.Count > 0)
                        {
                            //お連れ様にひいた攻撃回数増加がアタッチされていて、成功した場合
                            if (randValue("up_attack_count", sk[0].count) < sk[0].val / 100.0f)
                            {
                                attack_count = 2;
                                if (randValue() < 0.5f)
                                {
                                    attack_count += 1;
                                }
                                if (sk[0].count > 0)
                                {
                                    sk[0].count--;
                                }
                                splitOff = true;
                                logList.Add(new LOG_LIST()
                                {
                                    unit_id = pww.index,
                                    param = LP.SKILL,
                                    s1 = sk[0].sid,
                                    p1 = 1
                                });
                            }
                        }
                        targetType = 1;
                        targetType2 = pww.weaponStat[0].attack_target_type;

                        #endregion

                        target = -1;
                    }
                    else
                    {
                        // A unit without weapons falls back to battleStat entry 3 and its master
                        // target types, so that entry has to exist in the table.
                        pww.selectBattle = 3;
                        targetType = Global.param.master.mst_battle_action_list[pww.battleStat[pww.selectBattle].battle_action_id]
                                .target_type_1;
                        targetType2 = Global.param.master.mst_battle_action_list[pww.battleStat[pww.selectBattle].battle_action_id]
                                .target_type_2;
                        target = -1;
                        pww.selectWeapon = 0;
                    }
                }
                else if (pww.battleStat[pww.selectBattle].battle_action_id == "ACT_P_0005")
                {
                    // ACT_P_0005 only logs COMBAT and PEE and then forfeits through CastError,
                    // with no targets built.
                    logList.Add(new LOG_LIST() { unit_id = pww.index, param = LP.COMBAT, p1 = pww.selectBattle });
                    logList.Add(new LOG_LIST() { unit_id = pww.index, param = LP.PEE });
                    goto CastError;
                }
                //それ以外
                else
                {
                    // Any other action takes its selectors from the master list and resets the
                    // weapon to index 0.
                    targetType = Global.param.master.mst_battle_action_list[pww.battleStat[pww.selectBattle].battle_action_id]
                            .target_type_1;
                    targetType2 = Global.param.master.mst_battle_action_list[pww.battleStat[pww.selectBattle].battle_action_id]
                            .target_type_2;
                    target = -1;
                    pww.selectWeapon = 0;
                }
            }

        // Shared attack stage for every path that gets this far.
        execattack:

            //攻撃対象を指定
            //複数回攻撃指定されていたら複数回
            if (attack_base.Count == 0)
            {
                // Paths that did not build per-weapon entries get one entry holding the current
                // weapon and hit count.
                attack_base.Add(new ATTACK_LIST() { selectWeapon = pww.selectWeapon, count = repeat_count });
            }
            if (pww.weaponStat.Count == 0)
            {
                // A unit with no weapons gets an entry 0 carrying targetType2, which stays in its
                // weaponStat list afterwards.
                pww.weaponStat.Add(new WEAPON_STAT { attack_target_type = targetType2 });
            }

            // Captured again after the command has settled its weapon, so CastError undoes only
            // the per-entry switches made below. Paths that reached CastError earlier use the
            // value from before the command.
            selectWeaponBak = pww.selectWeapon;

            //複数選択武器に対応した命令回数分回す
            foreach (var a in attack_base)
            {
                //味方だったら武器選択
                //アイテム・砲撃は武器選択しない
                if (pww.index < 10 && cmd != 4 && cmd != 5)
                {
                    if (target_all)
                    {
                        //乱数で選択した武器か、複数回選択した武器を選択
                        pww.selectWeapon = a.selectWeapon;
                        // Each entry switches to its own weapon and takes that weapon's target
                        // type and hit count, so a multi-weapon skill fires each weapon in turn.
                        targetType2 = pww.weaponStat[pww.selectWeapon].attack_target_type;
                        repeat_count = a.count;
                        param_set(pww);

                        if (cmd == 4)
                        {
                            repeat_count = 1;
                        }
                        //選択した武器に変更したら、武器を構え直す
                        if (pww.weaponStat.Count > 1)
                        {
                            // WEAPONSEL is logged for every entry when the unit carries more than
                            // one weapon.
                            logList.Add(new LOG_LIST() { unit_id = pww.index, param = LP.WEAPONSEL, p1 = pww.selectWeapon });
                        }
                    }
                }
                //アイテムだったら攻撃回数は1にする
                if (cmd == 4)
                {
                    // Items hit each target once, whatever count was rolled.
                    repeat_count = 1;
                }
                //複数対象攻撃では攻撃回数が意味をなさないときがある
                for (int j = 0; j < attack_count; j++)
                {
                    //攻撃対象を指定
                    var tgl = tgListMake(pww.index, targetType, targetType2, target, IsNoDamageHp);

                    // Targets are rebuilt on every pass, so a later pass aims only at units still
                    // listed. An empty list ends the whole action through CastError, skipping any
                    // remaining passes and attack_base entries.
                    if (tgl.Count == 0)
                    {
                        goto CastError;
                    }

                    //対象が付いていない敵機銃、敵爆撃は弾を減らさない
                    if (pww.memberType == UNIT_TYPE.TANK)
                    {
                        // A tank firing kind 11 or 13 spends one round per pass, not per hit. The
                        // pass is cancelled when no listed target is alive or bullet_num is 0.
                        // Target ids below 10 are looked up in playerList.
                        if (pww.weaponStat[pww.selectWeapon].kind == (int)WP_KIND.WK_MAIN || pww.weaponStat[pww.selectWeapon].kind == (int)WP_KIND.WK_SE)
                        {
                            if (cmd != 4 && cmd != 5)
                            {
                                //生きている対象がいるかどうかチェック
                                var gd = 0;
                                // gd counts listed targets that are not dead. With targets [10,
                                // 11] and 11 dead, gd is 1 and one round is spent.
                                foreach (var c in tgl)
                                {
                                    if (c < 10 ? playerList[c].dead == false : enemyList[c - 10].dead == false)
                                    {
                                        gd++;
                                    }
                                }
                                if (gd == 0)
                                {
                                    goto CastError;
                                }
                                else
                                {
                                    //弾数が切れたら、中止
                                    if (pww.weaponStat[pww.selectWeapon].bullet_num == 0)
                                    {
                                        MLDebug.Action(() => { });
                                        goto CastError;
                                    }
                                    else
                                    {
                                        pww.weaponStat[pww.selectWeapon].bullet_num--;
                                        MLDebug.Action(() => { });
                                    }
                                }
                            }
                        }
                    }

                    //対象の人数分ダメージを処理
                    for (int ii = 0; ii < repeat_count; ii++)
                    {
                        // Hits run hit by hit across all targets: repeat_count 2 on targets [10,
                        // 11] hits 10, 11, 10, 11. An ally target must be active(), and a dead one
                        // is hit only when IsNoDamageHp is set.
                        foreach (var t in tgl)
                        {
                            //対象がプレイヤーだったら
                            if (t < 10)
                            {
                                if (playerList[t].active())
                                {
                                    if (playerList[t].dead == false || IsNoDamageHp)
                                    {
                                        //対照が乗り物だったら
                                        if (playerList[t].ride)
                                        {
                                            // A riding ally takes the hit on its tank entry, which
                                            // shares the ally's index. param_set runs on the
                                            // target before battleCalc.
                                            var ttP = pww.name + " 攻撃-->" + tankList[t].name + pctr();

                                            MLDebug.Action(() => { });

                                            param_set(tankList[t]);
                                            battleCalc(pww, tankList[t]);

                                            //戦闘終了信号が出たら、キャンセル
                                            if (turnCount == -1 && roundCount == -1)
                                            {
                                                goto paramchk;
                                            }
                                        }
                                        else
                                        {
                                            var ttP = pww.name + " 攻撃-->" + tankList[t].name + pctr();

                                            MLDebug.Action(() => { });

                                            param_set(playerList[t]);
                                            battleCalc(pww, playerList[t]);

                                            //戦闘終了信号が出たら、キャンセル
                                            if (turnCount == -1 && roundCount == -1)
                                            {
                                                goto paramchk;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        MLDebug.Action(() => { });
                                    }
                                }
                                else
                                {
                                    MLDebug.Action(() => { });
                                }
                            }
                            else
                            {
                                //敵が死んでいたら、スキップ（死亡状態でも攻撃可能武器では、攻撃できるが、攻撃対象として登録されないのでスキップ）
                                if (enemyList[t - 10].dead == false)
                                {
                                    // Dead enemies are skipped even when IsNoDamageHp is set.
                                    MLDebug.Action(() => { });

                                    // A player not riding, whose only weapon is HW_99999 and who
                                    // has up_defense_unequip, lowers the target's
                                    // statEnemy.defense before each hit. The new value is
                                    // param.defense scaled by val percent, so param.defense 80 and
                                    // val 50 give 40. It always starts from param.defense, so
                                    // repeated hits do not compound.
                                    if (pww.memberType == UNIT_TYPE.PLAYER && pww.ride == false &&
                                        pww.weaponStat.Count == 1)
                                    {
                                        if (pww.weaponStat[pww.selectWeapon].sid == "HW_99999")
                                        {
                                            var pp = skill_search_effect_id(pww.index, "up_defense_unequip");
                                            if (pp.Count > 0)
                                            {
                                                var dd = (int)(enemyList[t - 10].param.defense * (pp[0].val / 100.0f));

                                                enemyList[t - 10].statEnemy.defense = dd;
                                                logList.Add(new LOG_LIST()
                                                {
                                                    unit_id = pww.index,
                                                    param = LP.SKILL,
                                                    s1 = pp[0].sid,
                                                    p1 = 1
                                                });
                                            }
                                        }
                                    }

                                    param_set(enemyList[t - 10]);
                                    battleCalc(pww, enemyList[t - 10]);

                                    //戦闘終了信号が出たら、キャンセル
                                    if (turnCount == -1 && roundCount == -1)
                                    {
                                        goto paramchk;
                                    }
                                }
                            }
                        }
                    }
                    //攻撃後に乗り物が壊れたら降りる処理
                    foreach (var t in tgl)
                    {
                        // After each pass, an ally target whose tank is dead while ride is set
                        // dismounts. ride is cleared on both the tank and the character and
                        // GETTING_OFF is logged, so later hits on that index fall on the
                        // character.
                        if (t < 10)
                        {
                            if (tankList[t].active())
                            {
                                //ロボが死んだら
                                if (tankList[t].dead && tankList[t].ride)
                                {
                                    tankList[t].ride = false;
                                    playerList[t].ride = false;
                                    logList.Add(new LOG_LIST()
                                    {
                                        unit_id = tankList[t].index,
                                        param = LP.GETTING_OFF
                                    });
                                }
                            }
                        }
                    }

                }
            }

            // Reached both after a normal attack and by every cancelled action that jumps here.
            CastError:
            MLDebug.Action(() => { });

            // Allies other than ANIMAL that carry more than one weapon get selectWeaponBak back.
            // The restore calls skill_calc and logs WEAPONSEL, and happens only when a different
            // weapon was left selected.
            if (pww.index < 10 && pww.memberType != UNIT_TYPE.ANIMAL)
            {	//キャラだったら、武器を戻す
                if (pww.weaponStat.Count > 1)
                {
                    if (pww.selectWeapon != selectWeaponBak)
                    {
                        pww.selectWeapon = selectWeaponBak;
                        pww.skill_calc();
                        logList.Add(new LOG_LIST() { unit_id = pww.index, param = LP.WEAPONSEL, p1 = pww.selectWeapon });
                    }
                }
            }

            //行動したので、処理済みフラグ
            if (speedList[turnCount].memberType == UNIT_TYPE.ENEMY)
            {
                // attackOrder -1 marks the entry as done, which the early checks test on a later
                // call. An inactive enemy is left unmarked.
                if (enemyList[speedList[turnCount].index - 10].active())
                {
                    enemyList[speedList[turnCount].index - 10].attackOrder = -1;
                }
            }
            else
            {
                // Allies are marked however the action ended, as long as it passed through
                // CastError.
                playerList[speedList[turnCount].index].attackOrder = -1;
            }
            // Guard, failed escape, the TS_00011 miss and battle-end cancels enter here and skip
            // the attackOrder mark.
            paramchk:
            //ターン処理
            nextTurnChk();

            // A successful escape enters here and skips nextTurnChk.
            notcondChk:
            //戦闘終了ならここから先へ行かない
            MLDebug.Action(() => { });
            // The results of both isAllDead calls are discarded here.
            isAllDead(UNIT_TYPE.PLAYER);
            isAllDead(UNIT_TYPE.ENEMY);

            // Reaching this point reports that the turn was processed.
            return true;
        }
    }
}
