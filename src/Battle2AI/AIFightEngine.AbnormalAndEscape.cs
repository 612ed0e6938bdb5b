/*
 * Applies, removes and ticks status ailments on battle units, and rolls flee attempts for both
 * sides. The setAbnormal overloads turn an id or status key into a key and group, then call the
 * string-and-group form. That form keeps at most one ailment per group on a unit, replacing an
 * older one of another type, and writes an ABNORMAL entry to the shared logList.
 * StatAbnormalUpdate works on one unit: it rolls recoveries, triggers gas effects and
 * damage-over-time, and applies gas conversions after its loop ends. abnrAccept supplies the
 * percent roll for both phases, and escapePC and escapeEnemy compare a fleeing unit's speed with
 * the fastest opponent.
 */
using System;
using System.Collections.Generic;

namespace Battle2AI
{
    public partial class AIFightEngine
    {
        /// <summary>
        /// Maps an ailment id to its status key and group, then hands both to the string-and-group
        /// overload. NONE and any id not listed return false without touching the unit.
        /// </summary>
        public static bool setAbnormal(CHARADATA_AI c, ABNORMAL_ID id)
        {
            string s = string.Empty;
            ABNORMAL_GRP g = ABNORMAL_GRP.NONE;

            // POISON, ACID and PARALYSIS go in CONTINUOUS, the four from SLEEP to FROST in
            // TEMPORALY, and the five gas ids in GAS.
            switch (id)
            {
                case ABNORMAL_ID.POISON:
                    s = "bdst_0000";
                    g = ABNORMAL_GRP.CONTINUOUS;
                    break;
                case ABNORMAL_ID.ACID:
                    s = "bdst_0001";
                    g = ABNORMAL_GRP.CONTINUOUS;
                    break;
                case ABNORMAL_ID.PARALYSIS:
                    s = "bdst_0002";
                    g = ABNORMAL_GRP.CONTINUOUS;
                    break;
                case ABNORMAL_ID.SLEEP:
                    s = "bdst_0003";
                    g = ABNORMAL_GRP.TEMPORALY;
                    break;
                case ABNORMAL_ID.CONFUSE:
                    s = "bdst_0004";
                    g = ABNORMAL_GRP.TEMPORALY;
                    break;
                case ABNORMAL_ID.BURN:
                    s = "bdst_0005";
                    g = ABNORMAL_GRP.TEMPORALY;
                    break;
                case ABNORMAL_ID.FROST:
                    s = "bdst_0006";
                    g = ABNORMAL_GRP.TEMPORALY;
                    break;
                case ABNORMAL_ID.GAS_DETH:
                    s = "bdst_0007";
                    g = ABNORMAL_GRP.GAS;
                    break;
                case ABNORMAL_ID.GAS_SLEEP:
                    s = "bdst_0008";
                    g = ABNORMAL_GRP.GAS;
                    break;
                case ABNORMAL_ID.GAS_PALSY:
                    s = "bdst_0009";
                    g = ABNORMAL_GRP.GAS;
                    break;
                case ABNORMAL_ID.GAS_POISON:
                    s = "bdst_0010";
                    g = ABNORMAL_GRP.GAS;
                    break;
                case ABNORMAL_ID.GAS_CONFUSE:
                    s = "bdst_0011";
                    g = ABNORMAL_GRP.GAS;
                    break;
                default:
                    return false;
            }

            return setAbnormal(c, s, g);
        }

        /// <summary>
        /// Uses the same key-to-group table as the id overload, so a bare key can be applied;
        /// StatAbnormalUpdate uses it to apply the statuses that gas ailments turn into. Unknown
        /// keys return false.
        /// </summary>
        public static bool setAbnormal(CHARADATA_AI c, string s)
        {
            ABNORMAL_GRP g = ABNORMAL_GRP.NONE;

            switch (s)
            {
                case "bdst_0000":
                    g = ABNORMAL_GRP.CONTINUOUS;
                    break;
                case "bdst_0001":
                    g = ABNORMAL_GRP.CONTINUOUS;
                    break;
                case "bdst_0002":
                    g = ABNORMAL_GRP.CONTINUOUS;
                    break;
                case "bdst_0003":
                    g = ABNORMAL_GRP.TEMPORALY;
                    break;
                case "bdst_0004":
                    g = ABNORMAL_GRP.TEMPORALY;
                    break;
                case "bdst_0005":
                    g = ABNORMAL_GRP.TEMPORALY;
                    break;
                case "bdst_0006":
                    g = ABNORMAL_GRP.TEMPORALY;
                    break;
                case "bdst_0007":
                    g = ABNORMAL_GRP.GAS;
                    break;
                case "bdst_0008":
                    g = ABNORMAL_GRP.GAS;
                    break;
                case "bdst_0009":
                    g = ABNORMAL_GRP.GAS;
                    break;
                case "bdst_0010":
                    g = ABNORMAL_GRP.GAS;
                    break;
                case "bdst_0011":
                    g = ABNORMAL_GRP.GAS;
                    break;
                default:
                    return false;
            }

            return setAbnormal(c, s, g);
        }

        /// <summary>
        /// Lets the caller supply the group. ABNORMAL_ID.NONE maps to an empty key, and the string
        /// overload treats that as a request to clear group g; for example, (c, NONE, GAS) removes
        /// the unit's gas ailments and returns true.
        /// </summary>
        public static bool setAbnormal(CHARADATA_AI c, ABNORMAL_ID id, ABNORMAL_GRP g)
        {
            string s = string.Empty;

            switch (id)
            {
                case ABNORMAL_ID.POISON:
                    s = "bdst_0000";
                    break;
                case ABNORMAL_ID.ACID:
                    s = "bdst_0001";
                    break;
                case ABNORMAL_ID.PARALYSIS:
                    s = "bdst_0002";
                    break;
                case ABNORMAL_ID.SLEEP:
                    s = "bdst_0003";
                    break;
                case ABNORMAL_ID.CONFUSE:
                    s = "bdst_0004";
                    break;
                case ABNORMAL_ID.BURN:
                    s = "bdst_0005";
                    break;
                case ABNORMAL_ID.FROST:
                    s = "bdst_0006";
                    break;
                case ABNORMAL_ID.GAS_DETH:
                    s = "bdst_0007";
                    break;
                case ABNORMAL_ID.GAS_SLEEP:
                    s = "bdst_0008";
                    break;
                case ABNORMAL_ID.GAS_PALSY:
                    s = "bdst_0009";
                    break;
                case ABNORMAL_ID.GAS_POISON:
                    s = "bdst_0010";
                    break;
                case ABNORMAL_ID.GAS_CONFUSE:
                    s = "bdst_0011";
                    break;
                case ABNORMAL_ID.NONE:
                    s = string.Empty;
                    break;
                default:
                    return false;
            }

            return setAbnormal(c, s, g);
        }

        /// <summary>
        /// The group argument is read only when id is empty; for a real key the group comes from
        /// the stat data in getAbnormalStat.
        /// </summary>
        public static bool setAbnormal(CHARADATA_AI c, string id, ABNORMAL_GRP group)
        {
            int i;
            // An empty key clears by group. Each match goes through abnrRemove, so each removal is
            // logged with p2 = -1. The result is true even when nothing matched or the list was
            // empty.
            if (id == string.Empty)
            {
                if (c.bAbnr_state.Count != 0)
                {
                    for (i = 0; i < c.bAbnr_state.Count; i++)
                    {
                        if (c.bAbnr_state[i].group == group)
                        {
                            abnrRemove(c, c.bAbnr_state[i].type);
                        }
                    }
                }
                return true;
            }

            // The entry is built from the stat data for the key. A type equal to the enum default
            // means the key was not found, and the call returns false with the unit unchanged.
            ABNORMAL a = new ABNORMAL(getAbnormalStat(id));
            if (a.type == default(ABNORMAL_ID))
            {
                MLDebug.Action(() =>
                {
                });
                return false;
            }

            // Only the first entry in the new ailment's group is examined. If it has another type,
            // it is removed and hitflag stays 0, so the new ailment replaces it. If it has the
            // same type, hitflag is set and the call returns false, so the ailment is neither
            // stacked nor refreshed.
            int hitflag = 0;
            foreach (ABNORMAL a2 in c.bAbnr_state)
            {
                if (a2.group == a.group)
                {
                    if (a2.type != a.type)
                    {
                        abnrRemove(c, a2.type);
                        // The break right after abnrRemove also stops the foreach from advancing
                        // over the list it just changed.
                        break;
                    }
                    hitflag++;
                    break;
                }
            }

            // Tanks and characters have separate apply flags in the stat data, and only the value
            // 1 allows the ailment. If it is refused, a same-group ailment removed above stays
            // removed and the result is false.
            if (hitflag == 0)
            {
                if (c.memberType == UNIT_TYPE.TANK)
                {
                    if (a.is_apply_tank == 1)
                    {
                        c.bAbnr_state.Add(a);
                        // Apply entries set p1 to the ailment type and p3 to the member type and
                        // leave p2 unset. Removals use p2 = -1, and ticks and triggers use p2 = 1.
                        logList.Add(new LOG_LIST()
                        {
                            unit_id = c.index,
                            param = LP.ABNORMAL,
                            p1 = (int)a.type,
                            p3 = (int)c.memberType
                        });

                        MLDebug.Action(() =>
                        {
                        });

                        return true;
                    }

                    return false;
                }

                if (a.is_apply_character == 1)
                {
                    c.bAbnr_state.Add(a);
                    logList.Add(new LOG_LIST()
                    {
                        unit_id = c.index,
                        param = LP.ABNORMAL,
                        p1 = (int)a.type,
                        p3 = (int)c.memberType
                    });

                    MLDebug.Action(() =>
                    {
                    });

                    return true;
                }

                return false;
            }

            return false;
        }

        /// <summary>
        /// Rolls a percent chance between a and b. When dbgAbnormal is set, the roll always
        /// succeeds.
        /// </summary>
        public static bool abnrAccept(int a, int b)
        {
            if (dbgAbnormal)
            {
                return true;
            }

            // n is the range width, and the remainder of randRange(0, 9999) picks an offset below
            // it. For example, a = 20, b = 50 and a draw of 1234 give 1234 % 30 = 4, so the
            // threshold is 24 percent.
            int n = b - a;
            n = (int)Math.Round((double)(randRange(0, 9999) % n));
            if (n < 0)
            {
                n = 0;
            }
            n = n + a;

            // The percent threshold is scaled to a fraction for randValue(); with a threshold of
            // 24, the roll passes when randValue() is below 0.24.
            if (randValue() < ((float)n / 100))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Removes only the first entry of the given type, logs it with p2 = -1 and returns at
        /// once. That early return is why caching the count before the loop is sound. No log is
        /// written when nothing matches.
        /// </summary>
        public static void abnrRemove(CHARADATA_AI c, ABNORMAL_ID id)
        {
            int i;
            for (int num = c.bAbnr_state.Count, i2 = 0; i2 < num; i2++)
            {
                i = i2;
                if (c.bAbnr_state[i].type == id)
                {
                    c.bAbnr_state.Remove(c.bAbnr_state[i]);
                    logList.Add(new LOG_LIST()
                    {
                        unit_id = c.index,
                        param = LP.ABNORMAL,
                        p1 = (int)id,
                        p2 = -1,
                        p3 = (int)c.memberType
                    });
                    return;
                }
            }
        }

        /// <summary>
        /// Bubble-sorts the list in place by type: ascending when n is 0 and descending for any
        /// other n. Swaps happen only on a strict comparison, so equal types keep their order, and
        /// lists of fewer than two entries are left as they are.
        /// </summary>
        public static void abnrSort(List<ABNORMAL> a, int n)
        {
            if (a.Count < 2)
            {
                return;
            }

            ABNORMAL b;
            int i2;
            int i;
            for (i = 0; i < a.Count - 1; i++)
            {
                for (i2 = a.Count - 1; i2 > i; i2--)
                {
                    if (n == 0)
                    {
                        if (a[(i2 - 1)].type > a[i2].type)
                        {
                            b = a[(i2 - 1)];
                            a[(i2 - 1)] = a[i2];
                            a[i2] = b;
                        }
                    }
                    else
                    {
                        if (a[(i2 - 1)].type < a[i2].type)
                        {
                            b = a[(i2 - 1)];
                            a[(i2 - 1)] = a[i2];
                            a[i2] = b;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns false when a gas death happens or when any gas conversion was applied. Otherwise
        /// it returns true, which includes an empty list and a death from damage-over-time.
        /// </summary>
        public static bool StatAbnormalUpdate(CHARADATA_AI c)
        {
            if (c.bAbnr_state.Count == 0)
            {
                return true;
            }

            List<ABNORMAL> a = new List<ABNORMAL>();
            // a aliases the unit's own list, and the freshly created list is discarded. The sorts
            // and removals below therefore act directly on c.bAbnr_state.
            a = c.bAbnr_state;
            bool result = true;
            abnrSort(a, 0);
            int i;
            if (a.Count > 0)
            {
                i = a.Count - 1;
                // The loop walks backward, so abnrRemove only shifts entries that have already
                // been visited. Each recovery roll uses the range num_c to num_d. POISON, ACID and
                // PARALYSIS are not in the switch, so they stay even when their roll passes.
                for (int num = i; num >= 0; num--)
                {
                    i = num;
                    if (abnrAccept(a[i].num_c, a[i].num_d))
                    {
                        switch (a[i].type)
                        {
                            case ABNORMAL_ID.CONFUSE:
                            case ABNORMAL_ID.SLEEP:
                            case ABNORMAL_ID.BURN:
                            case ABNORMAL_ID.FROST:
                            case ABNORMAL_ID.GAS_DETH:
                            case ABNORMAL_ID.GAS_SLEEP:
                            case ABNORMAL_ID.GAS_POISON:
                            case ABNORMAL_ID.GAS_PALSY:
                            case ABNORMAL_ID.GAS_CONFUSE:
                                abnrRemove(c, a[i].type);
                                break;
                        }
                    }
                }
            }

            // The list is re-sorted in descending type order before the effect pass, which sets
            // the order in which ailments act. This matters because a death ends the pass early.
            abnrSort(a, 1);
            // Gas conversions are stocked here rather than applied inside the foreach. Applying
            // them there would change a, the list being enumerated, which throws
            // InvalidOperationException.
            List<abn_stock> s = new List<abn_stock>();
            if (a.Count > 0)
            {
                foreach (ABNORMAL a2 in a)
                {
                    // The trigger roll uses num_a to num_b and affects only the gas cases.
                    // Damage-over-time below acts on every pass without this roll and reads the
                    // same fields as a percent-of-max-hp range.
                    if (abnrAccept(a2.num_a, a2.num_b))
                    {
                        switch (a2.type)
                        {
                            // GAS_DETH kills the unit outright. It logs the trigger, logs damage
                            // equal to the current hp, marks the unit dead, replaces its ailment
                            // list and decrements lp. The method then returns false at once, so no
                            // later ailment acts and no stocked conversion is applied.
                            case ABNORMAL_ID.GAS_DETH:
                                logList.Add(new LOG_LIST()
                                {
                                    unit_id = c.index,
                                    param = LP.ABNORMAL,
                                    p1 = (int)a2.type,
                                    p2 = 1,
                                    p3 = (int)c.memberType
                                });
                                // A tank also dismounts, and the ride flag is cleared on both the
                                // unit and its playerList entry, followed by a GETTING_OFF log.
                                if (c.memberType == UNIT_TYPE.TANK)
                                {
                                    logList.Add(new LOG_LIST()
                                    {
                                        unit_id = c.index,
                                        param = LP.DAMAGE,
                                        p1 = (int)c.hp
                                    });
                                    c.dead = true;
                                    c.bAbnr_state = new List<ABNORMAL>();
                                    c.ride = false;
                                    playerList[c.index].ride = false;
                                    c.lp--;
                                    logList.Add(new LOG_LIST()
                                    {
                                        unit_id = c.index,
                                        param = LP.DEAD
                                    });
                                    logList.Add(new LOG_LIST()
                                    {
                                        unit_id = c.index,
                                        param = LP.GETTING_OFF,
                                        p1 = c.index
                                    });
                                }
                                else
                                {
                                    // A non-tank death logs FIGHTSKIP for the unit whose turn it
                                    // is in speedList and then calls nextTurnChk(). An enemy also
                                    // has its id zeroed.
                                    logList.Add(new LOG_LIST()
                                    {
                                        unit_id = c.index,
                                        param = LP.DAMAGE,
                                        p1 = (int)c.hp
                                    });
                                    c.dead = true;
                                    c.bAbnr_state = new List<ABNORMAL>();
                                    c.lp--;
                                    logList.Add(new LOG_LIST()
                                    {
                                        unit_id = c.index,
                                        param = LP.DEAD
                                    });
                                    if (c.memberType == UNIT_TYPE.ENEMY)
                                    {
                                        c.id = 0L;
                                    }
                                    logList.Add(new LOG_LIST()
                                    {
                                        unit_id = speedList[turnCount].index,
                                        param = LP.FIGHTSKIP
                                    });
                                    nextTurnChk();
                                }
                                // Provoke and cover markers on the unit's own side that point at
                                // it are reset to -1.
                                if (c.memberType == UNIT_TYPE.ENEMY)
                                {
                                    if (provokeEnemy == c.index)
                                    {
                                        provokeEnemy = -1;
                                    }
                                    if (coverEnemy == c.index)
                                    {
                                        coverEnemy = -1;
                                    }
                                }
                                else
                                {
                                    if (provokePlayer == c.index)
                                    {
                                        provokePlayer = -1;
                                    }
                                    if (coverPlayer == c.index)
                                    {
                                        coverPlayer = -1;
                                    }
                                }
                                // This call checks the player side whichever side the dead unit
                                // was on.
                                isAllDead(UNIT_TYPE.PLAYER);
                                return false;

                            // Each of the four other gas ailments logs its trigger and stocks the
                            // plain status it turns into: GAS_SLEEP gives bdst_0003, GAS_PALSY
                            // bdst_0002, GAS_POISON bdst_0000 and GAS_CONFUSE bdst_0004. These are
                            // the keys the first overload uses for SLEEP, PARALYSIS, POISON and
                            // CONFUSE.
                            case ABNORMAL_ID.GAS_SLEEP:
                                logList.Add(new LOG_LIST()
                                {
                                    unit_id = c.index,
                                    param = LP.ABNORMAL,
                                    p1 = (int)a2.type,
                                    p2 = 1,
                                    p3 = (int)c.memberType
                                });
                                s.Add(new abn_stock()
                                {
                                    s = "bdst_0003",
                                    id = (int)a2.type
                                });
                                break;

                            case ABNORMAL_ID.GAS_PALSY:
                                logList.Add(new LOG_LIST()
                                {
                                    unit_id = c.index,
                                    param = LP.ABNORMAL,
                                    p1 = (int)a2.type,
                                    p2 = 1,
                                    p3 = (int)c.memberType
                                });
                                s.Add(new abn_stock()
                                {
                                    s = "bdst_0002",
                                    id = (int)a2.type
                                });
                                break;

                            case ABNORMAL_ID.GAS_POISON:
                                logList.Add(new LOG_LIST()
                                {
                                    unit_id = c.index,
                                    param = LP.ABNORMAL,
                                    p1 = (int)a2.type,
                                    p2 = 1,
                                    p3 = (int)c.memberType
                                });
                                s.Add(new abn_stock()
                                {
                                    s = "bdst_0000",
                                    id = (int)a2.type
                                });
                                break;

                            case ABNORMAL_ID.GAS_CONFUSE:
                                logList.Add(new LOG_LIST()
                                {
                                    unit_id = c.index,
                                    param = LP.ABNORMAL,
                                    p1 = (int)a2.type,
                                    p2 = 1,
                                    p3 = (int)c.memberType
                                });
                                s.Add(new abn_stock()
                                {
                                    s = "bdst_0004",
                                    id = (int)a2.type
                                });
                                break;
                        }
                    }

                    // BURN, POISON and ACID deal damage on every pass, whether or not the trigger
                    // roll above succeeded.
                    if (a2.type == ABNORMAL_ID.BURN || a2.type == ABNORMAL_ID.POISON || a2.type == ABNORMAL_ID.ACID)
                    {
                        logList.Add(new LOG_LIST()
                        {
                            unit_id = c.index,
                            param = LP.ABNORMAL,
                            p1 = (int)a2.type,
                            p2 = 1,
                            p3 = (int)c.memberType
                        });
                        // Damage is a percent of hp_max drawn from num_a to num_b. For example,
                        // num_a = 5, num_b = 10, a remainder of 3 and hp_max = 200 give (3 + 5) /
                        // 100 * 200 = 16.
                        float n = a2.num_b - a2.num_a;
                        // When the width is zero the remainder is skipped, so the damage is fixed
                        // at num_a percent.
                        if (n != 0f)
                        {
                            n = (float)(randRange(0, 9999) % n);
                        }
                        n = (n + (float)a2.num_a) / 100;
                        n = ((float)c.hp_max) * n;
                        // Damage is at least 1 however small hp_max or the percent is.
                        if (n < 1f)
                        {
                            n = 1f;
                        }
                        // If the skill search returns any skill, only BURN damage is cut by the
                        // first skill's val percent, rounded. For example, 16 damage with val 50
                        // becomes 16 - 8 = 8, and the skill use is logged.
                        List<SKILL> list = skill_player_search_all("recover_fire_roundend_maxvalue");
                        if (list.Count > 0 && a2.type == ABNORMAL_ID.BURN)
                        {
                            n -= (float)Math.Round((double)(n * (((float)list[0].val) / 100)));
                            logList.Add(new LOG_LIST()
                            {
                                unit_id = c.index,
                                param = LP.SKILL,
                                s1 = list[0].sid,
                                p1 = 1
                            });
                        }
                        logList.Add(new LOG_LIST()
                        {
                            unit_id = c.index,
                            param = LP.DAMAGE,
                            p1 = (int)n
                        });
                        // The cast truncates, so 16.8 computed damage takes 16 hp.
                        c.hp -= (int)n;
                        // A killed unit gets a new empty state list, and the foreach over the old
                        // list in a stops so later ailments do not act again.
                        if (c.hp <= 0d)
                        {
                            // Hp is clamped to 0 and lp is decremented. The death is logged before
                            // side-specific cleanup.
                            c.hp = 0.0;
                            c.dead = true;
                            c.bAbnr_state = new List<ABNORMAL>();
                            c.lp--;
                            logList.Add(new LOG_LIST()
                            {
                                unit_id = c.index,
                                param = LP.DEAD
                            });
                            // On the player side the provoke and cover markers are released and
                            // the defence modifiers are zeroed. A tank is dismounted on both the
                            // unit and its playerList entry.
                            if (c.memberType != UNIT_TYPE.ENEMY)
                            {
                                if (provokePlayer == c.index)
                                {
                                    provokePlayer = -1;
                                }

                                if (coverPlayer == c.index)
                                {
                                    coverPlayer = -1;
                                }
                                c.defMull = 0;
                                c.defAddsub = 0;
                                if (c.memberType == UNIT_TYPE.TANK)
                                {
                                    c.ride = false;
                                    playerList[c.index].ride = false;
                                    logList.Add(new LOG_LIST()
                                    {
                                        unit_id = c.index,
                                        param = LP.GETTING_OFF,
                                        p1 = c.index
                                    });
                                }
                                // Break skips the enemy-side cleanup below and ends the loop.
                                break;
                            }
                            // On the enemy side the enemy provoke and cover markers are released
                            // and the defence modifiers are zeroed.
                            if (provokeEnemy == c.index)
                            {
                                provokeEnemy = -1;
                            }
                            if (coverEnemy == c.index)
                            {
                                coverEnemy = -1;
                            }
                            c.defMull = 0;
                            c.defAddsub = 0;
                            break;
                        }
                    }
                }

                // Stocked conversions are applied here. Each is logged with the gas id and p2 = 1,
                // then applied by key, and the result becomes false even if setAbnormal refuses
                // the new status. The converted status is in a non-gas group, so it can replace
                // another ailment in that group while the gas entry itself stays.
                if (s.Count > 0)
                {
                    foreach (abn_stock abnStock in s)
                    {
                        logList.Add(new LOG_LIST()
                        {
                            unit_id = c.index,
                            param = LP.ABNORMAL,
                            p1 = abnStock.id,
                            p2 = 1,
                            p3 = (int)c.memberType
                        });
                        setAbnormal(c, abnStock.s);
                        result = false;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns whether a player unit flees. The chance is its speed lead over the fastest
        /// enemy, in percent, with a floor of 20 and optional bonuses.
        /// </summary>
        public static bool escapePC(CHARADATA_AI at)
        {
            int i = 0;
            // Only active, living enemies count, and the maximum starts at 0, so with no such
            // enemy the lead is the unit's full speed.
            foreach (CHARADATA_AI charadata_AI in enemyList)
            {
                if (charadata_AI.active() && (charadata_AI.dead == false) && (i < charadata_AI.cparam.speed))
                {
                    i = charadata_AI.cparam.speed;
                }
            }
            i = at.cparam.speed - i;
            // The floor makes slower units keep a 20 percent chance. For example, speed 50 against
            // a fastest enemy of 40 gives 10, which becomes 20.
            if (i < 20)
            {
                i = 20;
            }
            // The first up_escape skill and a set escapePlayer value are added in turn, each
            // capped at 100. Continuing the example, +15 and +10 give 45 percent. The cap applies
            // only when a bonus is added, so a plain lead can exceed 100.
            List<SKILL> list = skill_search_id(at.index, "up_escape");
            if (list.Count > 0)
            {
                i += list[0].val;
                if (i > 100)
                {
                    i = 100;
                }
            }
            if (escapePlayer != -1)
            {
                i += escapePlayer;
                if (i > 100)
                {
                    i = 100;
                }
            }
            // The percent is scaled to a fraction; a result of 100 or more passes for any
            // randValue() below 1.
            if (randValue() < (i / 100f))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns whether an enemy flees, using the same speed-lead rule as escapePC but without
        /// any bonus or upper cap.
        /// </summary>
        public static bool escapeEnemy(CHARADATA_AI at)
        {
            int speed = 0;
            int index = 0;
            // Only the four player slots are scanned. A riding player counts with its tank's speed
            // from tankList, and any other player with its own param.speed.
            for (int i = 0; i < 4; i++)
            {
                index = i;
                if (playerList[index].active() && (playerList[index].dead == false))
                {
                    if (playerList[index].ride == false)
                    {
                        if (speed < playerList[index].param.speed)
                        {
                            speed = playerList[index].param.speed;
                        }
                        continue;
                    }
                    if (speed < tankList[index].param.speed)
                    {
                        speed = tankList[index].param.speed;
                    }
                }
            }
            // For example, enemy speed 60 against a fastest riding player whose tank has speed 45
            // gives a lead of 15, raised to the floor of 20, so the chance is 20 percent.
            speed = at.cparam.speed - speed;
            if (speed < 20)
            {
                speed = 20;
            }
            if (randValue() < (((float)speed) / 100f))
            {
                return true;
            }

            return false;
        }
    }
}
