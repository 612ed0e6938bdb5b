using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using static Battle2AI.AIFightEngine;
using JsonData = System.Collections.IDictionary;
using Battle2;
using Battle2ST;


namespace Battle2AI
{
    /// <summary>
    /// エンジンデータ解析クラス.
    /// エンジンデータとMonoBehaviourオブジェクトとの解析
    /// または、オブジェクトIDの割り当てなどを行う。
    /// </summary>
    [System.Serializable]
    public class EngineLogParser
    {
        /// <summary>
        /// Kind tag of each LogItem; every builder except the two action-set ones stores DAMAGE, so
        /// DAMAGE also covers escapes, status changes and any entry the dispatch in _interpret does
        /// not recognize.
        /// </summary>
        public enum ApiType
        {
            PLAYER_ACTIONSET,
            MONSTER_ACTIONSET,
            DAMAGE,
        }
        
        /// <summary>
        /// Accumulates every entry passed to _interpret across calls; stays null until the first
        /// call, which Find tolerates but ContainsFIGHTSKIP does not.
        /// </summary>
        public List<AIFightEngine.LOG_LIST> m_engineLog { get; private set; }
        public int m_actionUnitIndex;
        /// <summary>
        /// Looked up on every access through Battle2Util.GetUnitData by the stored index, so no
        /// unit reference is kept; its bPlayerOrEnemy flag decides whether placeholder and COMBAT
        /// entries become player or monster action sets.
        /// </summary>
        public BattleUnit m_actionUnit
        {
            get
            {
                return Battle2Util.GetUnitData(m_actionUnitIndex);
            }
        }

        /// <summary>
        /// Parsed items in the order they were added; readers treat positions in this list as
        /// meaningful, with damage-type items expected right after the action set they belong to.
        /// </summary>
        public List<EngineLogParser.LogItem> m_list;

        /// <summary>
        /// Only the unit's index is kept, so ud must be non-null here but is not referenced
        /// afterwards; m_engineLog is left null until Interpret runs.
        /// </summary>
        public EngineLogParser(BattleUnit  ud)
        {
            this.m_list = new List<LogItem>();
            this.m_actionUnitIndex = ud.index;
        }
        
        /// <summary>
        /// エンジンログから対象のlpのlogを探す.
        /// </summary>
        public AIFightEngine.LOG_LIST Find(AIFightEngine.LP lp)
        {
            // Returns the first accumulated entry whose param equals lp, or null when none matches
            // or nothing has been interpreted yet.
            if (m_engineLog != null)
            {
                MLDebug.Action(() => {
                    foreach (var i in m_engineLog)
                    {
                        
                    }
                });
                return m_engineLog.Find(
                    delegate (LOG_LIST i) {
                        return i.param == lp;
                    }
                    );
            }
            return null;
        }
        /// <summary>
        /// Appends a DAMAGE item straight to m_list with the given values; unlike the SET_ENGN_*
        /// builders it does not insert a placeholder action set first, so on an empty list the
        /// damage item becomes the first entry.
        /// </summary>
        public void AddDamage(
            AIFightEngine.LOG_LIST log,
            int unitindex,
            int count,
            double hp,
            bool bMiss = false,
            bool bCritical = false,
            MLConstantEnum.STATUS_ABNORMAL abnr = MLConstantEnum.STATUS_ABNORMAL.NONE,
            ABNORMAL_PHASE abnrphase = ABNORMAL_PHASE.UNKNOWN
            )
        {
            EngineLogParser.DamageParam  p = new EngineLogParser.DamageParam ();
            p.SetLog(log);
            p.action_count = count;
            p.damage_hp = hp;
            p.bMiss = bMiss;
            p.bCritical = bCritical;
            p.abnr_state = abnr;
            p.abnr_phase = abnrphase;
            m_list.Add(new LogItem(this, m_list.Count, ApiType.DAMAGE, p));
        }

        /// <summary>
        /// Used by every SET_ENGN_* builder so that an action set exists before the first
        /// damage-type item, letting readers that scan forward from an action set find the damage
        /// behind it.
        /// </summary>
        void _addItemAndCheckActionSetIfNoneInList(EngineLogParser.LogItem item)
        {
            AddActionItemIfNoList(item.param.action_count);
            m_list.Add(item);
        }

        /// <summary>
        /// Does nothing once the list has any item. On an empty list it adds a placeholder with a
        /// null log: a player action set with null targets when the acting unit's bPlayerOrEnemy is
        /// true, otherwise a monster action set with select_action 0. Because the list is empty,
        /// the duplicate check lets the placeholder through.
        /// </summary>
        void AddActionItemIfNoList(int action_count)
        {
            if (m_list.Count == 0) {
                if (m_actionUnit.bPlayerOrEnemy)
                {
                    AddPlayerAction(null, null, action_count);
                }
                else
                {
                    AddMonsterAction(null, 0, null, action_count);
                }
            }
        }

        /// <summary>
        /// 自分アバターアクションループ回数を加算する.
        /// </summary>
        public void AddActionLoop(AIFightEngine.LOG_LIST log, int actioncount)
        {
            // The log argument is not stored; this adds a player action set with a null log and
            // null targets, which the duplicate check drops when the last action set is also a
            // player set with the same actioncount.
            AddPlayerAction(null, null, actioncount);
        }

        /// <summary>
        /// Engine damage entry: a p1 of -1 marks a miss and leaves damage_hp at 0, any other p1 is
        /// taken as the HP damage (p1 = 120 gives damage_hp 120.0), and a p2 of 1 marks a critical.
        /// </summary>
        public void SET_ENGN_DAMAGE(AIFightEngine.LOG_LIST log, int actioncount)
        {
            EngineLogParser.DamageParam  p = new EngineLogParser.DamageParam ();
            p.SetLog(log);
            p.action_count = actioncount;
            if (log.p1 == -1)
            {
                p.bMiss = true;
            }
            else
            {
                p.damage_hp = log.p1;
            }
            p.bCritical = (log.p2 == 1);

            _addItemAndCheckActionSetIfNoneInList(new LogItem(this, m_list.Count, ApiType.DAMAGE, p));
        }
        
        /// <summary>
        /// Status change entry: p1 is cast directly to STATUS_ABNORMAL and p2 is mapped to a phase
        /// by _getFormEngineParam, so p2 = -1 gives RECOVERED.
        /// </summary>
        public void SET_ENGN_ABNORMAL(AIFightEngine.LOG_LIST log, int actioncount)
        {
            DamageParam p = new DamageParam();
            p.SetLog(log);
            p.action_count = actioncount;
            p.abnr_state = (MLConstantEnum.STATUS_ABNORMAL)log.p1;
            p.abnr_phase = _getFormEngineParam(log.p2);
            
            _addItemAndCheckActionSetIfNoneInList(new LogItem(this, m_list.Count, ApiType.DAMAGE, p));
        }

        /// <summary>
        /// Escape entry: a p1 of 0 is recorded as a failed escape through bMiss; action_count is
        /// not assigned and keeps its default of 0.
        /// </summary>
        public void SET_ENGN_ESCAPE(AIFightEngine.LOG_LIST log, int actioncount)
        {
            DamageParam  p = new DamageParam ();
            p.SetLog(log);
            p.bMiss = (log.p1 == 0);
            
            _addItemAndCheckActionSetIfNoneInList(new LogItem(this, m_list.Count, ApiType.DAMAGE, p));
        }
        
        /// <summary>
        /// Fallback for every LP value _interpret does not handle explicitly. Only the copied log
        /// is kept, and the item is still tagged DAMAGE, so it takes part in the DAMAGE scans in
        /// Get_PARM_DAMAGE_multilist, Get_PlayerTargets and IsAttackEnemy; action_count stays 0.
        /// </summary>
        public void SET_ENGN_ANY(AIFightEngine.LOG_LIST log, int actioncount)
        {
            DamageParam  p = new DamageParam ();
            p.SetLog(log);
            
            _addItemAndCheckActionSetIfNoneInList(new LogItem(this, m_list.Count, ApiType.DAMAGE, p));
        }

        /// <summary>
        /// ダメージ関連ログ
        /// </summary>
        /// <param name="log"></param>
        /// <param name="unitindex">ユニットのインデックス</param>
        /// <param name="attack_num">攻撃回数</param>
        [Obsolete]
        public void AddDamageLog(AIFightEngine.LOG_LIST log, int unitindex, int attack_num, bool bMiss = false)
        {
            // Same as AddDamage but records only the log, count and miss flag; it also skips the
            // placeholder action set.
            EngineLogParser.DamageParam  p = new EngineLogParser.DamageParam ();
            p.SetLog(log);
            p.action_count = attack_num;
            p.bMiss = bMiss;
            m_list.Add(new LogItem(this, m_list.Count, ApiType.DAMAGE, p));
        }


        /// <summary>
        /// モンスターアクションを追加.
        /// </summary>
        /// <param name="log"></param>
        public void AddMonsterAction(AIFightEngine.LOG_LIST log, int select_action, List<int> target_units, int action_count)
        {
            // target_units is stored by reference, not copied; in _interpret the same list
            // instance is shared by every action set built from one call. The item is dropped when
            // _checkIfPreviousAttackIsSameAttackcount reports that the last action set is a
            // monster set with the same action_count.
            EngineLogParser.MonsterActionSet  p = new EngineLogParser.MonsterActionSet ();
            p.SetLog(log);
            p.select_action = select_action;
            p.target_unit_indexes = target_units;
            p.action_count = action_count;
            
            var item = new LogItem(this, m_list.Count, ApiType.MONSTER_ACTIONSET, p);
            if (_checkIfPreviousAttackIsSameAttackcount(item) == false)
            {
                m_list.Add(item);
            }
        }
        /// <summary>
        /// プレイヤーアクションを追加.
        /// </summary>
        /// <param name="log"></param>
        /// <param name="unitindexs"></param>
        public void AddPlayerAction(AIFightEngine.LOG_LIST log, List<int> target_unit_indexes, int action_count)
        {
            // Built like AddMonsterAction but without select_action. The log, the targets or both
            // may be null for placeholders; SetLog then leaves log null, so unit_index reads -1.
            EngineLogParser.PlayerActionSet  p = new EngineLogParser.PlayerActionSet ();
            p.SetLog(log);
            p.target_unit_indexes = target_unit_indexes;
            p.action_count = action_count;

            var item = new LogItem(this, m_list.Count, ApiType.PLAYER_ACTIONSET, p);
            if (_checkIfPreviousAttackIsSameAttackcount(item) == false)
            {
                m_list.Add(item);
            }
        }

        /// <summary>
        /// プレイヤーアクションの解析データを取得
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public EngineLogParser.PlayerActionSet  Get_PARM_PLAYER_ACTIONSET(int index)
        {
            // index counts only player action sets, zero-based: with items [player, damage,
            // monster, player], index 1 returns the set at list position 3, and index 2 returns
            // null.
            int t_index = 0;
            foreach (var i in m_list)
            {
                if (i.api == EngineLogParser.ApiType.PLAYER_ACTIONSET)
                {
                    if (t_index == index)
                    {
                        return i.param as EngineLogParser.PlayerActionSet ;
                    }
                    t_index++;
                }
            }
            return null;
        }
        /// <summary>
        /// モンスターアクションの解析データを取得
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public EngineLogParser.MonsterActionSet  Get_PARM_MONSTER_ACTIONSET(int index)
        {
            // Same counting as Get_PARM_PLAYER_ACTIONSET but over monster action sets only.
            int t_index = 0;
            foreach (var i in m_list)
            {
                if (i.api == EngineLogParser.ApiType.MONSTER_ACTIONSET)
                {
                    if (t_index == index)
                    {
                        return i.param as EngineLogParser.MonsterActionSet ;
                    }
                    t_index++;
                }
            }
            return null;
        }
        /// <summary>
        /// ダメージアクションセットの解析データを取得.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public List<List<EngineLogParser.DamageParam >> Get_PARM_DAMAGE_multilist(int start_index)
        {
            // Returns null unless start_index points at a DAMAGE item. From there, consecutive
            // DAMAGE items are grouped into rows by action_count, and the scan stops at the first
            // non-DAMAGE item.
            if (m_list.Count <= start_index || m_list[start_index].api != EngineLogParser.ApiType.DAMAGE)
            {
                return null;
            }
            var ret = new List<List<EngineLogParser.DamageParam >>();
            // 現在処理しているアクションのindex.
            List<EngineLogParser.DamageParam > thisAction = null;
            // Starts at -1 so the first item normally opens a row; example: DAMAGE items with
            // action_count 1, 1, 2 followed by an action set give rows [[d1, d2], [d3]].
            int processing_actionindex = -1;
            for (int i = start_index; i < m_list.Count; ++i)
            {
                // 最後までいったら抜ける.
                EngineLogParser.LogItem  p = m_list[i];
                if (p.api != EngineLogParser.ApiType.DAMAGE)
                {
                    break;
                }
                // ダメージアクションセットは繋がっているはず.
                EngineLogParser.DamageParam  d = p.param as EngineLogParser.DamageParam ;
                // 違うアクションになったら行を変更.
                if (processing_actionindex != d.action_count)
                {
                    processing_actionindex = d.action_count;
                    if (thisAction != null && thisAction.Count > 0)
                    {
                        ret.Add(thisAction);
                    }
                    thisAction = new List<EngineLogParser.DamageParam >();
                }

                // ダメージアクションセットを装着.
                thisAction.Add(d);
            }
            // 最後のアクションをリストに追加.(行変更がなく終わってるヤツ)
            if (thisAction != null && thisAction.Count > 0)
            {
                ret.Add(thisAction);
            }
            
            return ret;
        }

        public List<List<EngineLogParser.DamageParam >> Get_PARM_DAMAGES_FOR_MULTIATTACK(int start_index)
        {
            // Unlike Get_PARM_DAMAGE_multilist, this does not stop at action sets: it skips every
            // item whose log fails IsLogDamageAll and puts all remaining ones, from any
            // action_count, into a single row. The result is null only when start_index is past
            // the end, and an empty list when nothing matches.
            if (m_list.Count <= start_index)
            {
                return null;
            }
            var ret = new List<List<EngineLogParser.DamageParam >>();

            List<EngineLogParser.DamageParam > eachAttacks = new List<EngineLogParser.DamageParam >();
            for (int i = start_index; i < m_list.Count; ++i)
            {
                EngineLogParser.LogItem  p = m_list[i];
                // Passes real damage entries, misses included, and ability entries whose p1 is 0;
                // items with a null log, such as placeholders, are skipped.
                if (p.param.IsLogDamageAll() == false)
                {
                    continue;
                }
                // ダメージアクションセット
                EngineLogParser.DamageParam  d = p.param as EngineLogParser.DamageParam ;
                eachAttacks.Add(d);
            }

            // 最後のアクションをリストに追加.(行変更がなく終わってるヤツ)
            if (eachAttacks != null && eachAttacks.Count > 0)
            {
                ret.Add(eachAttacks);
            }

            return ret;
        }

        /// <summary>
        /// モンスターアクションの指定したindexまで飛んで最初の味方が対象
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public List<int> Get_PlayerTargets(MonsterActionSet actionset)
        {
            // Uses the action set's LogItem index as its list position and collects the unit_index
            // of each DAMAGE item right after it, up to the next non-DAMAGE item. Entries whose
            // engine unit cannot be resolved contribute -1, and repeated hits on one unit appear
            // once per hit.
            var targets = new List<int>();
            int index = actionset.pdata.index;
            
            if (index + 1 < m_list.Count)
            {
                for (int i = index + 1; i < m_list.Count; i++)
                {
                    EngineLogParser.LogItem  p = m_list[i];
                    if (p.api != EngineLogParser.ApiType.DAMAGE)
                    {
                        break;
                    }
                    EngineLogParser.DamageParam  d = p.param as EngineLogParser.DamageParam ;

                    targets.Add(d.unit_index);
                }
            }
            return targets;
        }

        /// <summary>
        /// スキップ用判定.
        /// </summary>
        /// <returns></returns>
        public bool ContainsFIGHTSKIP()
        {
            // Searches the accumulated engine log, not m_list, so Interpret must have run at least
            // once; before that, m_engineLog is still null.
            return (m_engineLog.Find(
                    delegate (LOG_LIST i) {
                        return i.param == LP.FIGHTSKIP;
                    }
                    ) == null ? false : true);
        }

        /// <summary>
        /// Maps the engine's p2 for status entries: 0 to ATTACKED, 1 to AFFECTING, -1 to RECOVERED
        /// and anything else to UNKNOWN.
        /// </summary>
        ABNORMAL_PHASE _getFormEngineParam(int n)
        {
            switch (n)
            {
                case 0: return ABNORMAL_PHASE.ATTACKED;
                case 1: return ABNORMAL_PHASE.AFFECTING;
                case -1: return ABNORMAL_PHASE.RECOVERED;
                default: return ABNORMAL_PHASE.UNKNOWN;
            }
        }

        /// <summary>
        /// Returns false and changes nothing for a null or empty log; otherwise it parses the log
        /// and returns true without adding the placeholder action set that Interpret adds.
        /// </summary>
        public bool Interpret_for_fightcheck(List <LOG_LIST> log, int actioncount)
        {
            if (log == null || log.Count == 0)
            {
                return false;
            }
            _interpret(log, actioncount);
            return true;
        }

        /// <summary>
        /// Parses log and then makes sure m_list is not left empty, so callers have at least one
        /// item even when the engine reported no entries for this unit.
        /// </summary>
        public void Interpret(List <LOG_LIST> log, int actioncount)
        {
            _interpret(log, actioncount);
            
            AddActionItemIfNoList(actioncount);
        }

        void _interpret(List<LOG_LIST> log, int actioncount)
        {
            if (m_engineLog == null)
            {
                m_engineLog = new List<LOG_LIST>();
            }
            // Entries are appended before parsing, so Find and ContainsFIGHTSKIP also see
            // everything from all earlier calls.
            m_engineLog.AddRange(log);
            // 行動対象リストを作成.
            System.Collections.Hashtable ht = new Hashtable();

            // The Hashtable is used as a set: each non-null entry with a non-negative unit_id is
            // resolved to its game-side unit, and that unit's index becomes a key, so a unit named
            // by several entries appears once. Negative unit_ids and unresolved units are skipped.
            log.ForEach(l => {
                if (l != null)
                {
                    if (l.unit_id >= 0)
                    {
                        // モンスターログ.
                        // ユニットエンジンリストからゲームオブジェクトのインデックスを知る
                        var u = AIFightInterpreter.GetUnitByEngineIndex(l.unit_id);
                        if (u != null)
                        {
                            ht[u.index] = true;
                        }
                        else
                        {
                            MLDebug.Action(
                                delegate
                                {
                                }
                                );
                        }
                    }
                }
            });

            // Hashtable key order is not defined, so targets holds each unit once but in no
            // guaranteed order; this one list instance is handed to every action set created
            // below.
            List<int> targets = new List<int>();
            foreach (var k in ht.Keys)
            {
                // logの順序の関係上、動的に生成しないといけない
                targets.Add((int)k);
            }

            // ATTACK always becomes a player action set whatever side the acting unit is on, while
            // COMBAT is routed by the unit's bPlayerOrEnemy flag.
            foreach (LOG_LIST i in log)
            {
                if (i.param == LP.ATTACK)
                {
                    // 攻撃対象がモンスター or プレイヤー.
                    AddPlayerAction(i, targets, actioncount);
                }
                else if (i.param == LP.COMBAT)
                {
                    if (m_actionUnit.bPlayerOrEnemy)
                    {
                        // 攻撃アクション.
                        AddPlayerAction(i, targets, actioncount);

                        // For an animal character, the engine's zero-based choice is also passed
                        // on as a one-based id, so p1 = 2 sets m_action_id to 3.
                        if (m_actionUnit.m_charaData.is_animal)
                        {
                            // AI本体に指定アクションを渡す
                            Battle2.AnimalInput.m_action_id = i.p1 + 1;
                        }
                    }
                    else
                    {
                            // 行動アクション.
                            // エンジンのアクションはゼロからなので+1
                            AddMonsterAction(i, i.p1 + 1, targets, actioncount);
                    }
                }
                else if (i.param == LP.DAMAGE)
                {
                    // ダメージ
                    SET_ENGN_DAMAGE(i, actioncount);
                }
                else if (i.param == LP.ABNORMAL)
                {
                    SET_ENGN_ABNORMAL(i, actioncount);
                }
                else if (i.param == LP.ESCAPE)
                {
                    SET_ENGN_ESCAPE(i, actioncount);
                }
                else
                {
                    SET_ENGN_ANY(i, actioncount);
                }
            }
        }

        /// <summary>
        /// Returns true when src should not be added. It returns false on an empty list, when the
        /// current input command is a skill whose id is one of the five listed, when no action set
        /// has been added yet, or when the last action set is of the other kind; otherwise it
        /// returns true exactly when the last action set has the same action_count as src. Example:
        /// a player set with action_count 2 after a player set with 2 is dropped, but after a
        /// monster set with 2 it is kept.
        /// </summary>
        public bool _checkIfPreviousAttackIsSameAttackcount(EngineLogParser.LogItem  src)
        {
            //あやしい処理
            //同一アクションの追加を封じ込める
            if (m_list == null || m_list.Count == 0)
            {
                return false;
            }
            /*
            （仮対応）モンスター召喚スキルは追加する → SKILL_00026[モンスター召喚]
            （仮対応）連続攻撃スキルは追加する → SKILL_00081[邪神の牙（通常）],SKILL_00023[アバター複数回攻撃＋単体]、SKILL_00024[アバター複数回攻撃＋敵全体]、SKILL_00025[アバター全体攻撃1状態異常コンボ5段階]
            そのほかは同一アクションならアクションセット追加しない
            */
            if (Battle2Info.inputcmd.command == Battle2.COMMANDTYPE.SKILL)
            {
                // Get_mst_skill may return null, in which case the exemption does not apply and
                // the normal comparison follows.
                var mst_skill = Battle2Info.inputcmd.Get_mst_skill();
                if (mst_skill != null)
                {
                    switch (mst_skill.skill_id)
                    {
                        case "SKILL_00026":
                        case "SKILL_00081":
                        case "SKILL_00023":
                        case "SKILL_00024":
                        case "SKILL_00025":
                            return false;
                    }
                }

            }
            // プレイヤーアクションまたはモンスターアクションを含んでいたら処理する
            var olditem = m_list.FindLast(delegate (EngineLogParser.LogItem  i)
            {
                return (i.api == EngineLogParser.ApiType.MONSTER_ACTIONSET ||
                        i.api == EngineLogParser.ApiType.PLAYER_ACTIONSET);
            });

            if (olditem == null)
            {
                return false;
            }
            for (int i = m_list.Count - 1; i >= 0; --i)
            {
                if (olditem.api == src.api)
                {
                    if (olditem.api == EngineLogParser.ApiType.PLAYER_ACTIONSET)
                    {
                        var a = olditem.param as EngineLogParser.PlayerActionSet ;
                        var b = src.param as EngineLogParser.PlayerActionSet ;
                        return (a.action_count == b.action_count);
                    }
                    else if (olditem.api == EngineLogParser.ApiType.MONSTER_ACTIONSET)
                    {
                        var a = olditem.param as EngineLogParser.MonsterActionSet ;
                        var b = src.param as EngineLogParser.MonsterActionSet ;
                        return (a.action_count == b.action_count);
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 攻撃を行うかどうかを返す.
        /// </summary>
        /// <returns></returns>
        public bool IsAttackEnemy()
        {
            // True as soon as any DAMAGE-tagged item resolves to a unit whose bPlayerOrEnemy is
            // false; items whose unit lookup returns null are skipped, and an empty list gives
            // false.
            if (m_list == null || m_list.Count == 0)
            {
                return false;
            }
            foreach (var i in m_list)
            {
                if (i.api != EngineLogParser.ApiType.DAMAGE)
                {
                    continue;
                }
                var p = i.param as EngineLogParser.DamageParam ;
                if (p == null)
                {
                    continue;
                }
                var unit = Battle2Util.GetUnitData(p.unit_index);
                if (unit == null)
                {
                    continue;
                }
                if (unit.bPlayerOrEnemy == false)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Pairs a parsed payload with its kind, the owning parser and the list count at the time
        /// it was built; the constructor also links the payload back to this item, giving each
        /// LogParam access to its parser.
        /// </summary>
        [Serializable]
        public class LogItem
        {
            /// <summary>
            /// The back-reference to the parser is excluded from serialization, which keeps the
            /// parser-to-item-to-parser cycle out of it.
            /// </summary>
            [NonSerialized]
            public EngineLogParser pdata;
            public int index;
            public ApiType api;
            public LogParam param;

            /// <summary>
            /// Goes through pdata, so it needs an item built with the four-argument constructor;
            /// the parameterless one leaves pdata null.
            /// </summary>
            public BattleUnit actionUnit
            {
                get
                {
                    return Battle2Util.GetUnitData(pdata.m_actionUnitIndex);
                }
            }

            public LogItem()
            {

            }
            public LogItem(EngineLogParser  pd,
                int i,
                ApiType  a,
                LogParam  p
                )
            {
                this.pdata = pd;
                this.index = i;
                this.api = a;
                this.param = p;
                // p must be non-null; this back-link is what LogParam.actionUnit follows.
                p.pdata = this;
            }
        }
        
        /// <summary>
        /// エンジンログ解析後のデータ
        /// AIのアクションを決めたりするうえで必要なデータの集積や参照するなどを行う
        /// </summary>
        public class LogParam
        {
            [NonSerialized]
            public EngineLogParser.LogItem pdata;
            /// <summary>
            /// The action loop counter the entry was recorded under; action-set deduplication and
            /// the row grouping in Get_PARM_DAMAGE_multilist both compare it.
            /// </summary>
            public int action_count;

            public LogParam()
            {

            }
            /// <summary>
            /// Resolves the engine unit through the copied log on every read and yields -1 when
            /// there is no log or no matching unit.
            /// </summary>
            public int unit_index
            {
                get
                {
                    var unitdata = GetUnitFromLog();
                    return (unitdata == null ? -1 : unitdata.index);
                }
            }
            public LOG_LIST log { get; private set; }        // エンジンログ
            /// <summary>
            /// Copies the entry's fields into a new LOG_LIST instead of keeping the caller's
            /// object, so reassigning fields on that entry later does not affect the parsed item; a
            /// null argument leaves log unset.
            /// </summary>
            public void SetLog(AIFightEngine.LOG_LIST  i_log)
            {
                if (i_log == null)
                {
                    return;
                }
                log = new AIFightEngine.LOG_LIST ();
                log.unit_id = i_log.unit_id;
                log.param = i_log.param;
                log.p1 = i_log.p1;
                log.p2 = i_log.p2;
                log.p3 = i_log.p3;
                log.s1 = i_log.s1;
            }

            /// <summary>
            /// ログの内容を表示
            /// </summary>
            public void DumpLog()
            {
                MLDebug.Action(
                () =>
                {
                    string a = "<color=green>*****";
                    if (log == null)
                    {
                        a += "log is NULL";
                    }
                    else
                    {
                        a += string.Format("unit_id={0},param={1},p1={2},p2={3},s1={4}",
                            log.unit_id, log.param, log.p1, log.p2, log.s1);
                    }
                    a += "</color>";
                });
            }

            /// <summary>
            /// False when there is no log, so placeholder items never match any state.
            /// </summary>
            public bool IsLogParam(LP state)
            {
                return (log != null && log.param == state);
            }

            /// <summary>
            /// エンジンのユニットIDから、モバビヘイビアのユニットデータを取り出す。
            /// </summary>
            /// <returns></returns>
            public BattleUnit GetUnitFromLog()
            {
                if (log == null)
                {
                    return null;
                }
                return AIFightInterpreter.GetUnitByEngineIndex(log.unit_id);
            }

            /// <summary>
            /// エンジンログのダメージIDのみを返す.
            /// </summary>
            public bool IsLogDamageOnly()
            {
                if (log == null)
                {
                    return false;
                }
                return (log.param == LP.DAMAGE);
            }
            /// <summary>
            /// エンジンログのダメージIDのみでかつミスにならないものを返す.
            /// </summary>
            public bool IsLogDamageNoIncludeMiss()
            {
                if (IsLogDamageOnly() == false)
                {
                    return false;
                }
                // Misses are stored with a p1 of -1, so any non-negative p1 counts as a hit, 0
                // included.
                return (log.p1 >= 0);
            }
            /// <summary>
            /// エンジンログがダメージ判定で、かつミスだったら返す.
            /// 攻撃スキルで誰も巻き込まない時に使うと良い.
            /// </summary>
            public bool IsLogDamageMiss()
            {
                if (IsLogDamageOnly() == false)
                {
                    return false;
                }
                return (log.p1 == -1);
            }
            /// <summary>
            /// ダメージ判定の物は全部返す.ミスも含む
            /// </summary>
            public bool IsLogDamageAll()
            {
                // DAMAGE entries count whatever their p1; the six ability parameters count only
                // when p1 is 0, so HIT with p1 0 passes and HIT with p1 1 does not.
                if (log == null)
                {
                    return false;
                }
                if (log.param == LP.DAMAGE)
                {
                    return true;
                }
                else if (log.param == LP.HIT ||
                    log.param == LP.OFFENSE ||
                    log.param == LP.AVOIDANCE ||
                    log.param == LP.DEFENSE ||
                    log.param == LP.SPEED ||
                    log.param == LP.CRITICAL)
                {
                    return (log.p1 == 0);
                }
                return false;
            }

            /// <summary>
            /// Narrower than IsLogDamageAll: only the six ability parameters qualify, p1 must be 0,
            /// and p2 must be 1 when bSuccess is true or 0 when it is false; DAMAGE entries always
            /// give false.
            /// </summary>
            public bool IsLogDamageAbility(bool bSuccess)
            {
                if (log == null)
                {
                    return false;
                }
                if (log.param == LP.HIT ||
                    log.param == LP.OFFENSE ||
                    log.param == LP.AVOIDANCE ||
                    log.param == LP.DEFENSE ||
                    log.param == LP.SPEED ||
                    log.param == LP.CRITICAL)
                {
                    int success = (bSuccess == false) ? 0 : 1;
                    return (log.p1 == 0 && log.p2 == success);
                }
                return false;
            }

            // リダイレクト用
            public BattleUnit  actionUnit
            {
                get
                {
                    // Needs pdata, which is only set once the parameter has been wrapped in a
                    // LogItem.
                    return pdata.actionUnit;
                }
            }
        }

        /// <summary>
        /// 攻撃対象の決角だけ解析してプール
        /// </summary>
        [Serializable]
        public class PlayerActionSet : EngineLogParser.LogParam
        {
            /// <summary>
            /// Starts as an empty list, but AddPlayerAction overwrites it with the caller's list,
            /// which may be null for placeholders.
            /// </summary>
            public List<int> target_unit_indexes;
            public int select_action;

            public PlayerActionSet ()
            {
                target_unit_indexes = new List<int>();
            }
            public string battle_action_id
            {
                get
                {
                    // Resolved on each read through db_action_paran; null when no battle data
                    // exists for the fixed battle_id and select_action.
                    return (db_action_paran == null ? null : db_action_paran.battle_action_id);
                }
            }
            /// <summary>
            /// 実行コマンド種別取得
            /// </summary>
            [Obsolete("旧AI用")]
            public Battle2.COMMANDTYPE command
            {
                get
                {
                    return Battle2Info.inputcmd.command;
                }
            }
            /// <summary>
            /// 実行BattleActionデータ参照用
            /// </summary>
            [Obsolete("旧AI用")]
            public NR_parts_mst_battle_action db_battle_action
            {
                get
                {
                    return Battle2DB.Get_BattleAction(battle_action_id);
                }
            }
            /// <summary>
            /// アクション決定結果参照用
            /// </summary>
            [Obsolete("旧AI用")]
            public Battle2DB.BattleActionData db_action_paran
            {
                get
                {
                    // 選択したアクションのDB参照用
                    return Battle2DB.Get_BattleDataByNum(battle_id, select_action);
                }
            }
            /// <summary>
            /// 現在実行中のアクションモーションモード
            /// アバターとモンスター結合前データ参照処理なので
            /// 分かりにくいので使用禁止。
            /// 厳密に特定のアクションモーションモードを調べたい場合は
            /// 対象のアバターやモンスターのパラメータから
            /// そのアクションを実行できる基準を計算して調べてください。
            /// </summary>
            [Obsolete("旧AI用")]
            public ActionType.MOTIONMODE actiontTypeMotionMode
            {
                get
                {
                    return ActionType.GetMotionMode(db_battle_action.battle_action_type);
                }
            }
            /// <summary>
            /// バトルデータの参照用のIDを取得
            /// </summary>
            [Obsolete("旧AI用")]
            public string battle_id
            {
                // Always the same fixed id, so db_action_paran varies only with select_action.
                get
                {
                    return "BPL_0000";
                }
            }

        }

        /// <summary>
        /// 行動対象の決角とログ
        /// 行動時はControllerのリストから該当するのを探す
        /// </summary>
        [Serializable]
        public class MonsterActionSet : EngineLogParser.LogParam
        {
            /// <summary>
            /// One-based action number: _interpret stores the engine's p1 plus 1, and placeholders
            /// use 0.
            /// </summary>
            public int select_action;
            /// <summary>
            /// Replaced by AddMonsterAction with the caller's list, which is shared across one
            /// Interpret call, or null for placeholders.
            /// </summary>
            public List<int> target_unit_indexes;
            public MonsterActionSet ()
            {
                target_unit_indexes = new List<int>();
            }
            
        }

        /// <summary>
        /// ダメージログ
        /// </summary>
        [Serializable]
        public class DamageParam : EngineLogParser.LogParam
        {
            /// <summary>
            /// Also reused by SET_ENGN_ESCAPE, where true means the entry's p1 was 0.
            /// </summary>
            public bool bMiss;          // true=回避
            public bool bCritical;      // クリティカル許可.
            /// <summary>
            /// Set only from engine damage entries that are not misses and from AddDamage; it stays
            /// 0 for misses, status changes and other entries.
            /// </summary>
            public double damage_hp;
            public MLConstantEnum.STATUS_ABNORMAL abnr_state;
            /// <summary>
            /// Set only by SET_ENGN_ABNORMAL and AddDamage.
            /// </summary>
            public ABNORMAL_PHASE abnr_phase;
            public string battle_abnormal_id;
            public bool bRecovery;
            public DamageParam ()
            {
            }
        }

    }

    public class MonsterActionType
    {
        public static void ActionType_0000() {}
        public static void ActionType_0001() {}

    }

    /// <summary>
    /// Serializable store of a pre-drawn random table plus a read position, so the table and the
    /// position can be serialized together.
    /// </summary>
    [Serializable]
    public class RandomData
    {
        public int index;
        public int[] data;
        /// <summary>
        /// Refills the table with 1000 draws and resets index to 0. Without a seed, the current
        /// frame count is used; either way the seed is written to UnityEngine.Random's global
        /// state, so Unity random calls made afterwards elsewhere continue from it.
        /// </summary>
        public void Clear(int? _seed = null)
        {
            this.index = 0;
            int n = 1000;
            this.data = new int[n];
            var seed = _seed.HasValue ? _seed.Value : UnityEngine.Time.frameCount;
            UnityEngine.Random.seed = seed;
            for (int i = 0; i < n; i++)
            {
                // The int overload of Range excludes its upper bound, so values run from
                // int.MinValue to int.MaxValue - 1.
                this.data[i] = UnityEngine.Random.Range(int.MinValue, int.MaxValue);
            }
        }
    }

    /// <summary>
    /// Static reader over Battle2Info.randomData; it holds no state itself, and the constructor
    /// does nothing.
    /// </summary>
    public class Random
    {
        public Random()
        {
        }

        /// <summary>
        /// Stored in randomData rather than here, so replacing or clearing that object also moves
        /// the read position.
        /// </summary>
        static int index
        {
            get
            {
                return Battle2Info.randomData.index;
            }
            set
            {
                Battle2Info.randomData.index = value;
            }
        }

        public static void Clear()
        {
            // Reseeds from the frame count, so two Clear calls in the same frame produce the same
            // table.
            Battle2Info.randomData.Clear();
            index = 0;
        }

        static void incIndex()
        {
            // Wraps after the last entry: with 1000 values, index 999 moves back to 0, so the
            // sequence repeats after 1000 draws.
            index = (index + 1) % Battle2Info.randomData.data.Length;
        }

        /// <summary>
        /// Returns a value from a up to but not including b; a equal to b returns a without
        /// consuming a draw, and a greater than b throws. Example: Range(3, 7) gives s = 4 and |v|
        /// % 4 in 0..3, so the result is 3 to 6.
        /// </summary>
        public static int Range(int a, int b)
        {
            if (a == b)
            {
                return a;
            }
            if (a > b)
            {
                throw new Exception();
            }
            int s = (b - a);
            int num = Mathf.Abs(Random.GetValue());
            return a + (num % s);
        }

        public static int GetValue()
        {
            // Reads the current position and then advances it, so each call consumes exactly one
            // table entry.
            int r = Battle2Info.randomData.data[index];
            incIndex();
            return r;
        }

        public static int GetMod(int n)
        {
            // The result is 0..n-1 for positive n; an n of 0 throws DivideByZeroException.
            int num = Mathf.Abs(Random.GetValue());
            return (num % n);
        }

        /// <summary>
        /// Picks num distinct elements without replacement: an empty list gives null, and num equal
        /// to the count returns the same list instance unchanged; otherwise a copy is drawn from,
        /// each pick removing its element. Example: [A, B, C] with num 2 draws Range(0, 3), say 1
        /// for B, then Range(0, 2) over [A, C].
        /// </summary>
        public static List<T> Select<T>(List<T> all, int num)
        {
            if (all.Count == 0)
            {
                return null;
            }
            if (num == all.Count)
            {
                return all;
            }
            List<T> works = new List<T>();
            List<T> selectables = new List<T>(all);
            for (int i = 0; i < num; i++)
            {
                int select = Range(0, selectables.Count);
                works.Add(selectables[select]);
                selectables.RemoveAt(select);
            }
            return works;
        }
    }
    
}
