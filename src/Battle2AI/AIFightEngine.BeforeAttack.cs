/*
 * Prepares one combatant's action in a turn-based battle and turns a targeting mode into a list of
 * unit ids. param_set rebuilds a unit's combat stats: it clears the skill accumulators, reruns the
 * skill calculation and copies the final stats into cparam. Fight_BefAttack takes the unit at
 * speedList[turnCount], clears the provoke and cover markers that unit holds, updates its status
 * ailments and decides whether it acts or skips, adding entries to logList. tgListMake resolves
 * targets and applies provoke redirection. Throughout, ids below 10 are players (each paired with
 * a tankList entry), and ids of 10 or more map to enemyList[id - 10].
 */
namespace Battle2AI {
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public partial class AIFightEngine
    {
        /// <summary>
        /// The additive accumulator is cleared to 0 and the multiplicative one to 1 before
        /// skill_set_batt_st and skill_calc run, so skill effects build up from neutral values. If
        /// this reset is moved after the calculation, bonuses from the previous call carry over.
        /// </summary>
        public static void param_set(CHARADATA_AI c)
        {
            c.pasAddSub.clear(0);
            c.pasMull.clear(1);
            // Only players (index below 10) have weapon offense_plus cleared before skill
            // calculation. Enemies keep theirs until the reset at the end.
            if (c.index < 10)
            {
                using (List<WEAPON_STAT>.Enumerator enumerator = c.weaponStat.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        enumerator.Current.offense_plus = 0;
                    }
                }
            }
            c.skill_set_batt_st();
            c.skill_calc();
            // cparam takes every field from param, and then the eight combat stats below are
            // overwritten with the skill-adjusted statFinal values.
            c.cparam.copy(c.param);
            c.cparam.hit = c.statFinal.hit;
            c.cparam.offense = c.statFinal.offense;
            c.cparam.avoidance = c.statFinal.avoidance;
            c.cparam.defense = c.statFinal.defense;
            c.cparam.speed = c.statFinal.speed;
            c.cparam.critical = c.statFinal.critical;
            c.cparam.hit2 = c.statFinal.hit2;
            c.cparam.offense2 = c.statFinal.offense2;
            // After the copy, offense_plus is zeroed again. For players this is done on the
            // playerList entry at c.index and, when it is active, on the paired tankList entry.
            // For enemies it is done on c's own weapon list.
            if (c.index < 10)
            {
                for (int i = 0; i < playerList[c.index].weaponStat.Count; i++)
                {
                    playerList[c.index].weaponStat[i].offense_plus = 0;
                }
                if (tankList[c.index].active())
                {
                    for (int j = 0; j < tankList[c.index].weaponStat.Count; j++)
                    {
                        tankList[c.index].weaponStat[j].offense_plus = 0;
                    }
                }
            }
            else
            {
                for (int k = 0; k < c.weaponStat.Count; k++)
                {
                    c.weaponStat[k].offense_plus = 0;
                }
            }
        }

        /// <summary>
        /// Returns false when no action should follow: a side is wiped out, round or turn is -1,
        /// the speed list is empty or used up, or the actor is dead. Returns true when the turn
        /// slot is used, including frost, sleep and confuse skips, which are only logged as
        /// FIGHTSKIP. fightSkip itself is set only by the paralysis roll.
        /// </summary>
        public static bool Fight_BefAttack()
        {
            // Debug callbacks are created lazily into static fields, so each empty delegate is
            // allocated once and reused on later calls.
            if (beforeAttackLog == null)
            {
                beforeAttackLog = delegate {
                };
            }
            MLDebug.Action(beforeAttackLog);
            // A result of zero or less from isAllDead for either side stops the turn with false.
            // The player side is checked first, so the party-down log wins if both sides qualify.
            if (isAllDead(AIFightEngine.UNIT_TYPE.PLAYER) <= 0)
            {
                if (beforeAttackPartyDownLog == null)
                {
                    beforeAttackPartyDownLog = delegate {
                    };
                }
                MLDebug.Action(beforeAttackPartyDownLog);
                return false;
            }
            if (isAllDead(AIFightEngine.UNIT_TYPE.ENEMY) <= 0)
            {
                if (beforeAttackEnemiesDownLog == null)
                {
                    beforeAttackEnemiesDownLog = delegate {
                    };
                }
                MLDebug.Action(beforeAttackEnemiesDownLog);
                return false;
            }
            if (roundCount == -1)
            {
                return false;
            }
            if (turnCount == -1)
            {
                return false;
            }
            if (speedList.Count == 0)
            {
                return false;
            }
            // turnCount equal to the list length means every unit has acted. Without this check,
            // speedList[turnCount] below would be out of range.
            if (turnCount == speedList.Count)
            {
                return false;
            }
            int index = speedList[turnCount].index;
            fightSkip = false;
            if (index < 10)
            {
                // Provoke and cover held by this unit end when its own turn comes round, before
                // any other check.
                if (provokePlayer == index)
                {
                    provokePlayer = -1;
                }
                if (coverPlayer == index)
                {
                    coverPlayer = -1;
                }
                // The death check comes after StatAbnormalUpdate, so it sees whatever that update
                // changed. The defense modifiers are zeroed here and set back to neutral at the
                // end for the unit that actually fights.
                playerList[index].skip_target = 0;
                StatAbnormalUpdate(playerList[index]);
                playerList[index].defMull = 0;
                playerList[index].defAddsub = 0;
                if (playerList[index].dead)
                {
                    return false;
                }
                if (tankList[index].active())
                {
                    StatAbnormalUpdate(tankList[index]);
                    tankList[index].defMull = 0;
                    tankList[index].defAddsub = 0;
                    if (playerList[index].dead)
                    {
                        return false;
                    }
                }
            }
            else
            {
                StatAbnormalUpdate(enemyList[index - 10]);
                if (provokeEnemy == index)
                {
                    provokeEnemy = -1;
                }
                if (coverEnemy == index)
                {
                    coverEnemy = -1;
                }
                enemyList[index - 10].skip_target = 0;
                enemyList[index - 10].defMull = 0;
                enemyList[index - 10].defAddsub = 0;
                if (enemyList[index - 10].dead)
                {
                    return false;
                }
            }
            CHARADATA_AI characterData;
            // Animals pick a weapon at random: a randRange value modulo the weapon count. For
            // example, 3 weapons and a roll of 5000 give 5000 % 3 = 2, the third weapon.
            if ((index < 10) && (playerList[index].memberType == AIFightEngine.UNIT_TYPE.ANIMAL))
            {
                if (playerList[index].weaponStat.Count > 1)
                {
                    playerList[index].selectWeapon = (int) (randRange(0, 0x270f) % playerList[index].weaponStat.Count);
                }
                else
                {
                    playerList[index].selectWeapon = 0;
                }
                MLDebug.Action(delegate {
                });
                logList.Add(new LOG_LIST { unit_id = index, param = AIFightEngine.LP.WEAPONSEL, p1 = playerList[index].selectWeapon });
            }
            // A riding player whose tank is frozen loses the turn. Unlike the rider's own status
            // checks below, no ABNORMAL entry is logged.
            if (((index < 10) && playerList[index].ride) && abnrCheck(tankList[index], AIFightEngine.ABNORMAL_ID.FROST))
            {
                logList.Add(new LOG_LIST { unit_id = index, param = AIFightEngine.LP.MESSAGE, s1 = tankList[index].name + msgList[0] });
                logList.Add(new LOG_LIST { unit_id = index, param = AIFightEngine.LP.FIGHTSKIP });
                return true;
            }
            if (index < 10)
            {
                characterData = playerList[index];
            }
            else
            {
                characterData = enemyList[index - 10];
            }
            // Statuses are checked in a fixed order: frost, sleep, confuse, paralysis. The first
            // match decides. Frost, sleep and confuse skip without a roll and return true at once.
            // Each logs its own message from msgList and a per-status code in p1.
            if (abnrCheck(characterData, AIFightEngine.ABNORMAL_ID.FROST))
            {
                logList.Add(new LOG_LIST { unit_id = characterData.index, param = AIFightEngine.LP.MESSAGE, s1 = characterData.name + msgList[0] });
                logList.Add(new LOG_LIST { unit_id = characterData.index, param = AIFightEngine.LP.ABNORMAL, p1 = 7, p2 = 2, p3 = (int) characterData.memberType });
                logList.Add(new LOG_LIST { unit_id = characterData.index, param = AIFightEngine.LP.FIGHTSKIP });
                return true;
            }
            if (abnrCheck(characterData, AIFightEngine.ABNORMAL_ID.SLEEP))
            {
                logList.Add(new LOG_LIST { unit_id = characterData.index, param = AIFightEngine.LP.MESSAGE, s1 = characterData.name + msgList[1] });
                logList.Add(new LOG_LIST { unit_id = characterData.index, param = AIFightEngine.LP.ABNORMAL, p1 = 4, p2 = 2, p3 = (int) characterData.memberType });
                logList.Add(new LOG_LIST { unit_id = characterData.index, param = AIFightEngine.LP.FIGHTSKIP });
                return true;
            }
            if (abnrCheck(characterData, AIFightEngine.ABNORMAL_ID.CONFUSE))
            {
                logList.Add(new LOG_LIST { unit_id = characterData.index, param = AIFightEngine.LP.MESSAGE, s1 = characterData.name + msgList[2] });
                logList.Add(new LOG_LIST { unit_id = characterData.index, param = AIFightEngine.LP.ABNORMAL, p1 = 5, p2 = 2, p3 = (int) characterData.memberType });
                logList.Add(new LOG_LIST { unit_id = characterData.index, param = AIFightEngine.LP.FIGHTSKIP });
                return true;
            }
            if (abnrCheck(characterData, AIFightEngine.ABNORMAL_ID.PARALYSIS))
            {
                logList.Add(new LOG_LIST { unit_id = characterData.index, param = AIFightEngine.LP.MESSAGE, s1 = characterData.name + msgList[3] });
                logList.Add(new LOG_LIST { unit_id = characterData.index, param = AIFightEngine.LP.ABNORMAL, p1 = 3, p2 = 2, p3 = (int) characterData.memberType });
                // The paralysis skip chance is drawn between num_a and num_b of the "bdst_0002"
                // stat. With num_a 30 and num_b 50: 1234 % 20 = 14, plus 30 gives 44, so a skip
                // happens when randValue() is below 0.44. If both bounds are equal, the modulo is
                // skipped, which avoids a division by zero, and the chance is num_a.
                ABNORMAL abnormalStat = getAbnormalStat("bdst_0002");
                int chance = abnormalStat.num_b - abnormalStat.num_a;
                if (chance != 0)
                {
                    chance = (int) (randRange(0, 0x270f) % chance);
                }
                chance += abnormalStat.num_a;
                if (randValue() < (((float) chance) / 100f))
                {
                    logList.Add(new LOG_LIST { unit_id = characterData.index, param = AIFightEngine.LP.FIGHTSKIP });
                    fightSkip = true;
                }
            }
            // An enemy's hide counter drops by one on each of its turns. When it reaches zero,
            // COMBAT is logged with the battleStat position of "ACT_G_0064" (FindIndex gives -1 if
            // it is absent), followed by HIDE. The predicate is cached in a static field.
            if (index >= 10)
            {
                characterData = enemyList[index - 10];
                if (characterData.bHide > 0)
                {
                    characterData.bHide--;
                    if (characterData.bHide == 0)
                    {
                        logList.Add(new LOG_LIST { unit_id = characterData.index, param = AIFightEngine.LP.COMBAT, p1 = characterData.battleStat.FindIndex(isPerfectStealthAction ?? (isPerfectStealthAction = i => i.battle_action_id == "ACT_G_0064")) });
                        logList.Add(new LOG_LIST { unit_id = characterData.index, param = AIFightEngine.LP.HIDE, p2 = 1 });
                    }
                }
            }
            // The body that actually fights gets neutral defense modifiers (multiplier 1, addend
            // 0): the tank when riding, otherwise the player. The other body keeps the zeros set
            // earlier.
            if (index < 10)
            {
                if (playerList[index].ride)
                {
                    tankList[index].defMull = 1;
                    tankList[index].defAddsub = 0;
                }
                else
                {
                    playerList[index].defMull = 1;
                    playerList[index].defAddsub = 0;
                }
                // Clearing the unit's escape flag also clears the global escapePlayer marker.
                if (playerList[index].escapePlayer)
                {
                    playerList[index].escapePlayer = false;
                    escapePlayer = -1;
                }
            }
            else
            {
                enemyList[index - 10].defMull = 1;
                enemyList[index - 10].defAddsub = 0;
            }
            return true;
        }

        /// <summary>
        /// t1 picks the side: 1 means opponents of cid, 2 means cid's own side, 0 or 3 means cid
        /// itself, and any other value gives an empty list. For sides, t2 1 targets one unit, 2
        /// targets an enemy group and any other value targets everyone. recover lets dead units
        /// count as valid targets. The result holds unit ids, not list positions.
        /// </summary>
        public static List<int> tgListMake(int cid, int t1, int t2, int target = -1, bool recover = false)
        {
            List<CHARADATA_AI> ownSide;
            List<CHARADATA_AI> targetSide;
            List<int> targets = new List<int>();
            if (cid < 10)
            {
                ownSide = playerList;
                targetSide = enemyList;
            }
            else
            {
                targetSide = playerList;
                ownSide = enemyList;
            }
            if (t1 == 2)
            {
                targetSide = ownSide;
            }
            switch (t1)
            {
                case 1:
                case 2:
                {
                    if (t2 == 1)
                    {
                        int index = 0;
                        if (target == -1)
                        {
                            // Makes up to 10 random picks. Each failed pick sets index to -1, so
                            // if all 10 fail, no target is added.
                            for (int tries = 10; tries > 0; tries--)
                            {
                                index = (int) (randRange(0, 0x270f) % targetSide.Count);
                                if ((targetSide[index].active() && (!targetSide[index].dead || recover)) && (targetSide[index].bAbnr_exclusion == 0))
                                {
                                    break;
                                }
                                index = -1;
                            }
                        }
                        else
                        {
                            // An explicit target is not checked with active(), unlike a random
                            // pick. If it is dead (without recover) or excluded, the empty list is
                            // returned at once.
                            if ((!targetSide[target].dead || recover) && (targetSide[target].bAbnr_exclusion == 0))
                            {
                                index = target;
                            }
                            else
                            {
                                return targets;
                            }
                        }
                        if (index != -1)
                        {
                            // Provoke redirects the chosen target to the provoker. provokeEnemy
                            // holds a unit id, so 10 is subtracted to get an enemyList position;
                            // provokePlayer is used as is. Example: enemyList[2] picked with
                            // provokeEnemy 13 logs p1 12 and targets enemyList[3].
                            if (targetSide[index].memberType == AIFightEngine.UNIT_TYPE.ENEMY)
                            {
                                if (provokeEnemy != -1)
                                {
                                    logList.Add(new LOG_LIST { unit_id = provokeEnemy, param = AIFightEngine.LP.PROVOKE, p1 = index + 10 });
                                    index = provokeEnemy - 10;
                                }
                            }
                            else if (provokePlayer != -1)
                            {
                                logList.Add(new LOG_LIST { unit_id = provokePlayer, param = AIFightEngine.LP.PROVOKE, p1 = index });
                                index = provokePlayer;
                            }
                            if (index != -1)
                            {
                                // Adds the unit's own id field rather than the list position, so
                                // callers get ids in the 0–9 or 10+ ranges.
                                targets.Add(targetSide[index].index);
                            }
                            MLDebug.Action(delegate {
                            });
                        }
                    }
                    else if (t2 == 2)
                    {
                        // Group attacks always use enemyGroup and enemyList, whatever side cid is
                        // on. target is read as a group number, and -1 picks a random group. Dead
                        // members are excluded even when recover is true.
                        logList.Add(new LOG_LIST { unit_id = cid, param = AIFightEngine.LP.GROUP_AT, p1 = 1, p2 = target });
                        int group = target;
                        if (group == -1)
                        {
                            group = (int) (randRange(0, 0x270f) % enemyGroup.Count);
                        }
                        using (List<int>.Enumerator enumerator = enemyGroup[group].entry.GetEnumerator())
                        {
                            while (enumerator.MoveNext())
                            {
                                int n = enumerator.Current;
                                if (enemyList[n].active() && (!enemyList[n].dead && (enemyList[n].bAbnr_exclusion == 0)))
                                {
                                    // Group entries are enemyList positions, so 10 is added to
                                    // make ids. With provoke active, every living member is
                                    // replaced by the provoker: 3 members and provokeEnemy 11 give
                                    // [11, 11, 11].
                                    int item = n + 10;
                                    if (provokeEnemy != -1)
                                    {
                                        logList.Add(new LOG_LIST { unit_id = provokeEnemy, param = AIFightEngine.LP.PROVOKE, p1 = item });
                                        item = provokeEnemy;
                                    }
                                    targets.Add(item);
                                }
                            }
                        }
                        MLDebug.Action(delegate {
                        });
                    }
                    else
                    {
                        // Hits every active, eligible unit on targetSide. Provoke redirection is
                        // applied to each one, so the list can hold the same provoker id more than
                        // once.
                        logList.Add(new LOG_LIST { unit_id = cid, param = AIFightEngine.LP.GROUP_AT, p1 = 2 });
                        using (List<CHARADATA_AI>.Enumerator enumerator2 = targetSide.GetEnumerator())
                        {
                            while (enumerator2.MoveNext())
                            {
                                CHARADATA_AI characterData = enumerator2.Current;
                                if ((characterData.active() && (!characterData.dead || recover)) && (characterData.bAbnr_exclusion == 0))
                                {
                                    int unitId = characterData.index;
                                    if (unitId < 10)
                                    {
                                        if (provokePlayer != -1)
                                        {
                                            logList.Add(new LOG_LIST { unit_id = provokePlayer, param = AIFightEngine.LP.PROVOKE, p1 = unitId });
                                            unitId = provokePlayer;
                                        }
                                    }
                                    else if (provokeEnemy != -1)
                                    {
                                        logList.Add(new LOG_LIST { unit_id = provokeEnemy, param = AIFightEngine.LP.PROVOKE, p1 = unitId });
                                        unitId = provokeEnemy;
                                    }
                                    if (unitId != -1)
                                    {
                                        targets.Add(unitId);
                                    }
                                }
                            }
                        }
                        MLDebug.Action(delegate {
                        });
                    }
                    break;
                }
                // Modes 0 and 3 target only the acting unit. Its id is added even if it is dead or
                // inactive.
                case 0:
                case 3:
                    targets.Add(cid);
                    break;

                default:
                    return targets;
            }
            return targets;
        }
    }
}
