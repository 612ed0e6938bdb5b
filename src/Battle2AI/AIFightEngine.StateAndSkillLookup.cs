/*
 * Holds the shared static state of the fight engine and the helpers that read it. A table maps
 * each skill effect id to its timing (SKILL_TURN) and speed, and linear searches over that table
 * give each built SKILL its turn and speed. The helpers cover stat arithmetic centered on 100,
 * random draws that can be forced to zero per id, loading team and tank ids from the global user
 * data, level scaling of enemies, and reading battle master data. They also filter a character's
 * skills by timing or effect id, adding the skills of its tank while it rides. Every field is
 * static, so all callers share one battle state, and playerList and tankList must be filled before
 * the index-based searches run.
 */
using System;
using System.Collections.Generic;

namespace Battle2AI
{
    public partial class AIFightEngine
    {
        private static readonly string NAME = "BATTL2AIFIGHTENGINE";

        public static List<SKILL> itemList = new List<SKILL>();

        // 先制
        public static int unexpectedly = 0;

        // ラウンド数
        public static int roundCount = 0;

        // ターン数
        public static int turnCount = 0;

        // 味方側リーダー
        public static long leader_id = 0;

        // 味方側 2人目
        public static long member1_id = 0;

        // 味方側 3人目
        public static long member2_id = 0;

        // ヘルパー
        public static long helper_id = 0;

        // 味方側リーダーの載っている戦車
        public static long leader_tank_id = 0;

        // 味方側 2人目の載っている戦車
        public static long member1_tank_id = 0;

        // 味方側 3人目の載っている戦車
        public static long member2_tank_id = 0;

        // ヘルパーの載っている戦車
        public static long helper_tank_id = 0;

        /// <summary>
        /// Tutorial flags start off. tuto_first starts at -1, and nothing in this part of the class
        /// sets any of the three.
        /// </summary>
        public static bool tutorial = false;
        public static bool tuto_unexp = false;
        public static int tuto_first = -1;

        /// <summary>
        /// The provoke, cover and escape slots all start at -1. Get_mainTeamStatus does not reset
        /// them, so they keep whatever values earlier code set.
        /// </summary>
        public static int provokePlayer = -1; // 挑発
        public static int provokeEnemy = -1;  // 挑発

        public static int coverPlayer = -1;   // かばう
        public static int coverPlayerId = -1; // かばうID
        public static int coverEnemy = -1;    // かばう
        public static int coverEnemyId = -1;  // かばうID
        public static int escapePlayer = -1;  // 逃げる

        /// <summary>
        /// Skip-related flags and counters start cleared. In this part of the class only tctr is
        /// ever changed, through pctr.
        /// </summary>
        public static bool fightSkip = false;

        private static bool skipReturnFlag = false;
        public static bool m_isRunningFifhtSkip = false;

        /// <summary>
        /// The backup round and turn counters start at -2, which differs from the starting value 0
        /// of roundCount and turnCount.
        /// </summary>
        public static List<SPEED_AI> speedList_bk = new List<SPEED_AI>();
        public static int roundCount_bk = -2;
        public static int turnCount_bk = -2;
        private static int tctr = 0;
        private static int skipReturnCount = 0;
        private static bool skipReturnDone = false;

        private static bool skipReturnReady = false;
        /// <summary>
        /// When true, randValue(string, int) returns 0 for the ids listed in randZeroIdList, or for
        /// every id if that list is empty.
        /// </summary>
        private static bool randZeroEnabled = false;

        private static List<string> randZeroIdList = new List<string>();

        private static bool splitOff = false;
        /// <summary>
        /// Eleven fixed ids. The sequence skips TS_00010 and TS_00011.
        /// </summary>
        private static List<string> shellList = new List<string>() { "TS_00000", "TS_00001", "TS_00002", "TS_00003", "TS_00004", "TS_00005", "TS_00006", "TS_00007", "TS_00008", "TS_00009", "TS_00012" };

        /// <summary>
        /// Combines two percentage-style values where 100 is neutral by adding their offsets from
        /// 100. For example, bs=120 and ad=130 give 20+30+100 = 150.
        /// </summary>
        public static int paramAdd(int bs, int ad)
        {
            // A base of 0 or below is returned unchanged. Likewise, an addend below 1 is returned
            // as it is, so paramAdd(150, 0) returns 0, not 150.
            if (bs < 1) return bs;//現状でも値がないなら計算しない
            if (ad < 1) return ad;//乗算側がないなら計算しない
            int step = bs - 100 + (ad - 100) + 100;
            // The result is clamped to at least 1. For example, bs=1 and ad=1 give 1-100-99+100 =
            // -98, which becomes 1.
            if (step <= 0) step = 1;
            return step;
        }

        /// <summary>
        /// Scales only the part of bs above or below 100 by m. For example, bs=120 and m=2 give
        /// 20*2+100 = 140. A base under 100 moves further down, so bs=80 and m=2 give 60.
        /// </summary>
        public static int paramMul(int bs, int m)
        {
            //計算結果
            int step = ((bs - 100) * m) + 100;
            // Keeps the result at 1 or more. For example, bs=50 and m=3 give -150+100 = -50, which
            // is clamped to 1.
            if (step <= 0) step = 1;
            return step;
        }

        /// <summary>
        /// Returns the timing of the first skillEffect entry whose id matches. PlayerSkillSet uses
        /// it to set the turn of each skill it builds.
        /// </summary>
        public static SKILL_TURN get_skilleffect_turn(string id)
        {
            foreach (SKILL_EFFECT se in skillEffect)
            {
                if (se.skilleffect_id == id)
                    return se.turn;
            }

            // Ids that are not in the table get ST_NONE, so skill_search never returns such skills
            // for any of the real timings.
            return SKILL_TURN.ST_NONE;
        }

        /// <summary>
        /// Same first-match scan as get_skilleffect_turn, but reads the speed field. An unknown id
        /// yields 0.
        /// </summary>
        public static int get_skilleffect_speed(string id)
        {
            foreach (SKILL_EFFECT se in skillEffect)
            {
                if (se.skilleffect_id == id)
                    return se.speed;
            }

            return 0;
        }

        /// <summary>
        /// Collects every table entry with the given timing, in table order, into a new list. The
        /// list is empty when no entry matches.
        /// </summary>
        public static List<SKILL_EFFECT> get_sctive_skilllist(SKILL_TURN id)
        {
            List<SKILL_EFFECT> sl = new List<SKILL_EFFECT>();

            foreach (SKILL_EFFECT se in skillEffect)
            {
                if (se.turn == id)
                    sl.Add(se);
            }

            return sl;
        }

        /// <summary>
        /// Seven fixed message fragments. The first four begin with は and follow a character name;
        /// the last three stand alone.
        /// </summary>
        private static string[] msgList = new string[]
        {
            "は凍っている",
            "は眠っている",
            "は混乱している",
            "はマヒしている",
            "弾切れ",
            "隠れている",
            "潜っている",
        };

        /// <summary>
        /// The master effect table. Each entry pairs an effect id with a SKILL_TURN timing and a
        /// number that get_skilleffect_speed returns. Lookups take the first match, so the order of
        /// entries matters only for ids listed twice and for the order get_sctive_skilllist
        /// returns.
        /// </summary>
        public static List<SKILL_EFFECT> skillEffect = new List<SKILL_EFFECT>()
        {
            new SKILL_EFFECT("up_encount"                       , SKILL_TURN.EX_MAP, 9), // 出現率アップ
            new SKILL_EFFECT("down_encount"                     , SKILL_TURN.EX_MAP, 9), // 出現率ダウン
            new SKILL_EFFECT("up_dmg_bio"                       , SKILL_TURN.ST_AT_DM, 1), // 対バイオ脳ダメージアップ
            new SKILL_EFFECT("up_dmg_machine"                   , SKILL_TURN.ST_AT_DM, 1), // 対マシンダメージアップ
            new SKILL_EFFECT("up_dmg_cyber"                     , SKILL_TURN.ST_AT_DM, 1), // 対サイバーダメージアップ
            new SKILL_EFFECT("up_dmg_vehicle"                   , SKILL_TURN.ST_AT_DM, 1), // 対乗り物ダメージアップ
            new SKILL_EFFECT("up_dmg_unknown"                   , SKILL_TURN.ST_AT_DM, 1), // 対不明ダメージアップ
            new SKILL_EFFECT("up_dmg_wanted"                    , SKILL_TURN.ST_AT_DM, 1), // 対賞金首ダメージアップ
            new SKILL_EFFECT("up_dmg_possky"                    , SKILL_TURN.ST_AT_DM, 1), // 対空ダメージアップ
            new SKILL_EFFECT("up_dmg_posunder"                  , SKILL_TURN.ST_AT_DM, 1), // 対地中ダメージアップ
            new SKILL_EFFECT("regist_kill"                      , SKILL_TURN.ST_AT_DM, 1), // 道中のキル率
            new SKILL_EFFECT("up_hp"                            , SKILL_TURN.EX_ALWAYS, 1), // HPアップ
            new SKILL_EFFECT("up_offense"                       , SKILL_TURN.ST_BATT_ST, 1), // 攻撃力アップ
            new SKILL_EFFECT("up_defense"                       , SKILL_TURN.ST_BATT_ST, 1), // 防御力アップ
            new SKILL_EFFECT("up_hit"                           , SKILL_TURN.ST_BATT_ST, 1), // 命中アップ
            new SKILL_EFFECT("up_avoidance"                     , SKILL_TURN.ST_BATT_ST, 1), // 回避アップ
            new SKILL_EFFECT("up_speed"                         , SKILL_TURN.ST_BATT_ST, 1), // 速度アップ
            new SKILL_EFFECT("up_critical"                      , SKILL_TURN.ST_BATT_ST, 1), // ヒット率アップ
            new SKILL_EFFECT("up_regist_abnormal"                      , SKILL_TURN.ST_BATT_ST, 1), // 状態異常耐性アップ
            new SKILL_EFFECT("up_offense_equip_weapon_combat", SKILL_TURN.ST_BATT_ST, 1), // 格闘武器装備時攻撃力アップ
            new SKILL_EFFECT("up_offense_equip_weapon_shoot", SKILL_TURN.ST_BATT_ST, 1), // 射撃武器装備時攻撃力アップ
            new SKILL_EFFECT("up_defense_equip_armor"           , SKILL_TURN.ST_BATT_ST, 1), // 金属鎧装備時防御力アップ,
            new SKILL_EFFECT("up_dmg_equip_weapon_target_one"   , SKILL_TURN.ST_AT_DM, 1), // 対単体の武器装備時ダメージアップ
            new SKILL_EFFECT("up_dropitem"                      , SKILL_TURN.ST_BATT_ED, 1), // ドロップアップ
            new SKILL_EFFECT("down_searchtime"                  , SKILL_TURN.EX_MAP, 9), // 探索時間短縮
            new SKILL_EFFECT("up_offense_equip_weapon_sub_all"  , SKILL_TURN.ST_BATT_ST, 1), // サブ武器を装備攻撃力アップ
            new SKILL_EFFECT("up_offense_equip_weapon_main_all" , SKILL_TURN.ST_BATT_ST, 1), // メイン武器を装備時攻撃力アップ
            new SKILL_EFFECT("up_offense_equip_weapon_se_all"   , SKILL_TURN.ST_BATT_ST, 1), // 特殊武器を装備時攻撃力アップ
            new SKILL_EFFECT("up_avoid"                         , SKILL_TURN.ST_BATT_ST, 1), // 回避アップ
            new SKILL_EFFECT("up_dmg_operation_multi_higher"    , SKILL_TURN.ST_AT_DM, 1), // 対多数の作戦が攻撃を受けた時攻撃力アップ
            new SKILL_EFFECT("down_dmg_higher"                  , SKILL_TURN.ST_AT_DM, 1), // 攻撃を受けた時ダメージダウン大
            new SKILL_EFFECT("atk_equip_weapon_main_all"        , SKILL_TURN.EX_CMD, 9), // メイン武器攻撃
            new SKILL_EFFECT("atk_equip_weapon_sub_all"         , SKILL_TURN.EX_CMD, 9), // サブ武器攻撃
            new SKILL_EFFECT("atk_equip_weapon_se_all"          , SKILL_TURN.EX_CMD, 9), // 特殊武器攻撃
            new SKILL_EFFECT("atk_equip_weapon_tank_all"        , SKILL_TURN.EX_CMD, 9), // 車載武器攻撃
            new SKILL_EFFECT("provoke_last"                     , SKILL_TURN.EX_CMD, 9), // 挑発
            new SKILL_EFFECT("cover_last"                       , SKILL_TURN.EX_CMD, 9), // かばう [コマンドスキルのかばうの後に位置すること]
            new SKILL_EFFECT("recover_sp"                       , SKILL_TURN.EX_CMD, 9), // 回復
            new SKILL_EFFECT("atk_equip_weapon_sub_select_up_damage", SKILL_TURN.EX_CMD, 9), // 装備中の任意のサブ武器攻撃攻撃力アップ
            new SKILL_EFFECT("atk_equip_weapon_main_select_up_damage", SKILL_TURN.EX_CMD, 9), // 装備中の任意のメイン武器攻撃攻撃力アップ
            new SKILL_EFFECT("atk_equip_weapon_se_select_up_damage", SKILL_TURN.EX_CMD, 9), // 装備中の任意の特殊武器攻撃攻撃力アップ
            new SKILL_EFFECT("guard_up_defense"                 , SKILL_TURN.EX_CMD, 9), // ガード防御力アップ
            new SKILL_EFFECT("up_sprecovery_base_repair"        , SKILL_TURN.EX_CMD, 0), // 野外活動効率アップ
            new SKILL_EFFECT("resurrect_sp"                     , SKILL_TURN.EX_MAP, 0), // 道中即死無効
            new SKILL_EFFECT("recover_sp_base_repair"           , SKILL_TURN.EX_CMD, 9), // 回復支援効率アップ
            new SKILL_EFFECT("resurrect_sp_fix"                 , SKILL_TURN.EX_CMD, 9), // 確率でHP1復活
            new SKILL_EFFECT("resurrect_sp_max"                 , SKILL_TURN.EX_CMD, 9), // 確率でHP満タン復活
            new SKILL_EFFECT("atk_dmg_electric_combat_multi"    , SKILL_TURN.EX_CMD, 9), // 格闘電撃攻撃（範囲）
            new SKILL_EFFECT("atk_dmg_fire_combat_multi"        , SKILL_TURN.EX_CMD, 9), // 格闘炎攻撃（範囲）
            new SKILL_EFFECT("atk_dmg_freeze_combat_multi"      , SKILL_TURN.EX_CMD, 9), // 格闘冷却攻撃（範囲）
            new SKILL_EFFECT("atk_dmg_normal_combat_multi"      , SKILL_TURN.EX_CMD, 9), // 格闘無属性攻撃（範囲）
            new SKILL_EFFECT("atk_kill_machine_vehicle"         , SKILL_TURN.EX_CMD, 9), // 対メカ・対乗り物確率即死攻撃
            new SKILL_EFFECT("down_dmg"                         , SKILL_TURN.ST_AT_DM, 1), // 攻撃を受けた時ダメージダウン
            new SKILL_EFFECT("regist_kill_none_damage"          , SKILL_TURN.ST_AT_DM, 1), // 即死無効
            new SKILL_EFFECT("down_offense_duplicate"           , SKILL_TURN.EX_CMD, 9), // 攻撃D
            new SKILL_EFFECT("down_defense_duplicate"           , SKILL_TURN.EX_CMD, 9), // 防御D
            new SKILL_EFFECT("down_hit_duplicate"               , SKILL_TURN.EX_CMD, 9), // 命中D
            new SKILL_EFFECT("down_avoidance_duplicate"         , SKILL_TURN.EX_CMD, 9), // 回避D
            new SKILL_EFFECT("down_speed_duplicate"             , SKILL_TURN.EX_CMD, 9), // 速度D
            new SKILL_EFFECT("down_developtime"                 , SKILL_TURN.EX_MAP, 9), // パーツ生産時間短縮
            new SKILL_EFFECT("down_dismantletime"               , SKILL_TURN.EX_MAP, 9), // パーツ分解時間短縮
            new SKILL_EFFECT("up_offense_duplicate"             , SKILL_TURN.EX_CMD, 9), // 攻撃D
            new SKILL_EFFECT("up_defense_duplicate"             , SKILL_TURN.EX_CMD, 9), // 防御D
            new SKILL_EFFECT("up_hit_duplicate"                 , SKILL_TURN.EX_CMD, 9), // 命中D
            new SKILL_EFFECT("up_avoidance_duplicate"           , SKILL_TURN.EX_CMD, 9), // 回避D
            new SKILL_EFFECT("up_speed_duplicate"               , SKILL_TURN.EX_CMD, 9), // 速度D
            new SKILL_EFFECT("up_hp_round_end"                  , SKILL_TURN.ST_ROUND_ED, 9), // ラウンド終了時HP回復
            new SKILL_EFFECT("cover_leader"                     , SKILL_TURN.ST_AT_DM, 1), // 自動かばう
            new SKILL_EFFECT("up_attack_count"                  , SKILL_TURN.EX_CMD, 9), // 複数攻撃
            new SKILL_EFFECT("up_dmg_gloss_per"                 , SKILL_TURN.ST_AT_DM, 1), // 敵の基礎攻撃力がX%以上大きい敵から受けるダメージアップ
            new SKILL_EFFECT("provoke"                          , SKILL_TURN.EX_CMD, 9), // 挑発
            new SKILL_EFFECT("cover"                            , SKILL_TURN.EX_CMD, 9), // かばう
            new SKILL_EFFECT("up_offense_unequip"               , SKILL_TURN.ST_BATT_ST, 2), // 素手攻撃力アップ
            new SKILL_EFFECT("up_defense_unequip"               , SKILL_TURN.ST_BEF_AT, 2), // 素手防御力アップ
            new SKILL_EFFECT("atk_equip_weapon_all"             , SKILL_TURN.EX_CMD, 9), // メイン・サブ武器同時攻撃
            new SKILL_EFFECT("recovery_badstatusall"            , SKILL_TURN.ST_ROUND_ED, 9), // ラウンド終了時異常回復
            new SKILL_EFFECT("resurrect_hp"                     , SKILL_TURN.ST_ROUND_ED, 9), // ラウンド終了時蘇生
            new SKILL_EFFECT("atk_adddmg_diffhp"                , SKILL_TURN.EX_CMD, 9), // 説得攻撃
            new SKILL_EFFECT("cancel_supriseattack"             , SKILL_TURN.EX_ALWAYS, 1), // 先制攻撃無効
            new SKILL_EFFECT("firstmove_higher"                 , SKILL_TURN.EX_ALWAYS, 1), // こだま
            new SKILL_EFFECT("atk_weapon_combat"                , SKILL_TURN.EX_CMD, 9), // 格闘武器選択【攻撃】
            new SKILL_EFFECT("atk_weapon_shoot"                 , SKILL_TURN.EX_CMD, 9), // 射撃武器選択【攻撃】
            new SKILL_EFFECT("getitem_search"                   , SKILL_TURN.EX_MAP, 9), // 探索道具発見
            new SKILL_EFFECT("getgold_search"                   , SKILL_TURN.EX_MAP, 9), // 探索ゴールド発見
            new SKILL_EFFECT("up_gold"                          , SKILL_TURN.ST_BATT_ED, 9), // ゴールドアップ
            new SKILL_EFFECT("up_drop_item_higher"              , SKILL_TURN.ST_BATT_ED, 9), // ドロップアイテム運
            new SKILL_EFFECT("up_escape"                        , SKILL_TURN.ST_AT, 2), // 撤退
            new SKILL_EFFECT("up_dmg_luckymulti"                , SKILL_TURN.ST_AT_DM, 1), // 対多数の攻撃を受けた時攻撃力アップ。説得と同等
            new SKILL_EFFECT("skip_target"                      , SKILL_TURN.EX_CMD, 9), // 自分以外に敵が攻撃対象を選択した場合、ランダムで攻撃対象変更
            new SKILL_EFFECT("down_price_higher"                , SKILL_TURN.EX_MAP, 9), // ショップ購入価格ダウン
            new SKILL_EFFECT("down_sale_price_higher"           , SKILL_TURN.EX_MAP, 9), // ショップ売却価格ダウン
            new SKILL_EFFECT("up_weapon_all"                    , SKILL_TURN.ST_BATT_ST, 1), // 武器攻撃力アップ
            new SKILL_EFFECT("add_monster"                      , SKILL_TURN.ST_AT_DM, 1), // 遭遇モンスター追加
            new SKILL_EFFECT("occur_avoidance"                  , SKILL_TURN.ST_AT_DM, 1), // 指定確率で攻撃を回避
            new SKILL_EFFECT("occur_critical"                   , SKILL_TURN.ST_AT, 1), // 指定確率で必ず命中させる

            new SKILL_EFFECT("up_offense_weapon_all"            , SKILL_TURN.ST_BATT_ST, 1), // 武器攻撃力アップ
            new SKILL_EFFECT("recover_fire_roundend_maxvalue"   , SKILL_TURN.ST_ROUND_ED, 9), // ラウンド終了時DON.が0になるまでHP回復
            new SKILL_EFFECT("recovery_hp_battleend"            , SKILL_TURN.ST_BATT_ED, 9), // 戦闘終了時HP回復
            new SKILL_EFFECT("multiple_attack"                  , SKILL_TURN.EX_CMD, 9), // 連続攻撃
        };

        // 味方側プレイヤーARRAY
        public static List<CHARADATA_AI> playerList = new List<CHARADATA_AI>();
        // 味方側戦車ARRAY
        public static List<CHARADATA_AI> tankList = new List<CHARADATA_AI>();

        // 敵側プレイヤーARRAY
        public static List<CHARADATA_AI> enemyList = new List<CHARADATA_AI>();

        // 素早さARRAY
        public static List<SPEED_AI> speedList = new List<SPEED_AI>();

        // 敵がキルした人
        public static List<ENEMY_LIST> killEnemy = new List<ENEMY_LIST>();

        // ふきだしログ_ALL
        public static List<LOG_LIST> logList = new List<LOG_LIST>();

        /// <summary>
        /// Returns at once on null. For any other message, an empty delegate is passed to
        /// MLDebug.Action, so i_Msg itself is never used.
        /// </summary>
        public static void dbgLog(object i_Msg)
        {
            if (i_Msg == null)
                return;

            MLDebug.Action(delegate ()
            {
            });
        }

        /// <summary>
        /// Builds a rich-text tag holding a running counter. The post-increment means the first
        /// call shows &lt;0&gt; and the next &lt;1&gt;, and tctr is never reset in this part of the
        /// class.
        /// </summary>
        public static string pctr()
        {
            return "<color=black>        <" + tctr++ + "></color>";
        }

        // 【関数】確率計算
        public static float randValue()
        {
            // Takes the absolute value of a signed draw and divides it by int.MaxValue, which
            // gives a float from 0 to 1 inclusive.
            int _v = System.Math.Abs(Random.GetValue());
            return _v / (float)int.MaxValue;
        }
        /// <summary>
        /// Passes both bounds straight to Random.Range and widens the int result to float.
        /// enemyLev_Calc passes Diff+1 as the upper bound.
        /// </summary>
        public static float randRange(int r1, int r2)
        {
            int _v = Random.Range(r1, r2);
            return _v;
        }

        /// <summary>
        /// Draws a random value for the effect or skill id, unless that id is forced to zero or n
        /// turns the draw off.
        /// </summary>
        public static float randValue(string id, int n)
        {
            if (randZeroEnabled)
            {
                // When zero-forcing is on and no ids are listed, every id gets 0 regardless of n.
                if (randZeroIdList.Count == 0) return 0;

                foreach(string jsst in randZeroIdList)
                {
                    if (jsst == id) return 0f ;
                }
            }
            // The draw happens only for n of -1 or any positive n. For n of 0, or below -1, the
            // fixed value 1 is returned instead.
            if (n == -1 || n > 0) return randValue();
            else return 1;
        }

        // rateStep
        // %ゲージで計算するための基礎値算出
        private static float rate_calc(int n)
        {
            // Turns a percentage into a multiplier: n=25 gives 1.25 and n=-20 gives 0.8. The zero
            // branch matches the formula and only skips the division.
            if (n == 0) return 1;
            return (n / 100f) + 1;
        }

        /// <summary>
        /// Loads the ids of the current main team's members and the tanks they ride into the static
        /// id fields.
        /// </summary>
        public static void Get_mainTeamStatus()
        {
            // 現在のメインチームのTEAM_IDとユニットIDを取得。MAXは4人
            long teamId = Global.param.user.user_detail.user_team_id;
            NR_parts_user_team user_team = Global.param.user.GetUserTeamData(teamId, false);

            // All eight ids are cleared first, so a missing team record leaves every id at 0
            // rather than values from an earlier team.
            leader_id = 0;   // 味方側リーダー
            member1_id = 0;  // 味方側 2人目
            member2_id = 0;  // 味方側 3人目
            helper_id = 0;

            leader_tank_id = 0;  // 味方側リーダーの載っている戦車
            member1_tank_id = 0;  // 味方側 2人目の載っている戦車
            member2_tank_id = 0;  // 味方側 3人目の載っている戦車
            helper_tank_id = 0;  // ヘルパーの載っている戦車

            if (user_team != null)
            {
                leader_id = user_team.leader_user_character_id; // 味方側リーダー
                member1_id = user_team.member1_user_character_id; // 味方側 2人目
                member2_id = user_team.member2_user_character_id; // 味方側 3人目
                // A helper_flag of 0 means no helper id is read. Any other value takes the
                // character id from the helper data.
                helper_id = (user_team.helper_flag == 0) ? 0 : Global.param.user.GetUserHelperData(true).user_character_id; // ヘルパー

                //----------------------------

                //載っている戦車のユニットIDを取得
                leader_tank_id = MLLocalCharaData.m_leader.Get_user_tank_id_if_ride();
                // Tank ids come from the MLLocalCharaData members rather than from user_team, and
                // they are read only when a team record was found.
                member1_tank_id = MLLocalCharaData.m_mem1.Get_user_tank_id_if_ride();
                member2_tank_id = MLLocalCharaData.m_mem2.Get_user_tank_id_if_ride();
                helper_tank_id = MLLocalCharaData.m_helper.Get_user_tank_id_if_ride();
            }
        }

        // 【関数】敵キャラのレベルによってステータス変更
        public static PARAM_AI enemyLev_Calc(NR_parts_mst_enemy m, int l, int h)
        {
            // Starts from the master enemy's base stats and scales them linearly with a level
            // drawn between l and h.
            PARAM_AI p = new PARAM_AI(m);

            int Diff = (h - l);
            // With the upper bound passed as Diff+1, l=3 and h=5 let lev fall on 3, 4 or 5.
            int lev = l + (int)randRange(0, (Diff + 1));
            MLDebug.Action(delegate ()
            {
            });

            p.e_level = lev;

            float hp = (float)p.e_hp; // HP
            float hit = p.hit; // THA
            float offense = p.offense; // 攻撃力
            float avoidance = p.avoidance; // AVO
            float defense = p.defense; // 防御力
            float perception = p.perception; // FORCEPOINT


            float speed = p.speed; // SPD
            float exp = p.e_experience; // 倒したキャラ経験値

            float gold = p.e_gold; // 倒したキャラゴールド

            // 経験値・財宝基準値
            float hpRate = hp*0.115f;
            // Each growth step is computed once from the base value, so growth is linear, not
            // compounding. For example, base HP 200 at level 3 becomes 200 + 2*23 = 246.
            float hitRate = hit*0.115f;
            float offenseRate = offense*0.115f;
            float avoidanceRate = avoidance*0.115f;
            float defenseRate = defense*0.115f;
            float perceptionRate = perception*0.115f;

            float speedRate = speed*0.115f;
            float expRate = exp *0.115f;

            // Gold grows by a step that itself depends on the level. For example, base gold 50 at
            // level 4 gives a step of 2, and 50 + 3*2 = 56, which is about 20% more than an even
            // 11.5% per level would give at that level.
            float goldRate = gold*lev*0.01f;

            // レベル分回して計算
            for(int i=1;i<lev;i++)
            {
                // The loop runs lev-1 times, so at level 1 or lower every stat keeps its base
                // value.
                hp = hp + hpRate;
                hit = hit + hitRate;
                offense = offense + offenseRate;
                avoidance = avoidance + avoidanceRate;
                defense = defense + defenseRate;
                perception = perception + perceptionRate;
                speed = speed + speedRate;
                exp = exp + expRate;

                gold = gold + goldRate;
            }

            // HP is rounded to the nearest whole number with halves going away from zero, while
            // the other stats below are truncated by the int cast.
            p.e_hp = Math.Round((double)hp, MidpointRounding.AwayFromZero);

            p.hit = (int)hit;
            p.offense = (int)offense;
            p.avoidance = (int)avoidance;
            p.defense = (int)defense;
            p.perception = (int)perception;

            p.speed = (int)speed;
            p.e_experience = (int)exp;

            p.e_gold = (int)gold;

            MLDebug.Action(delegate ()
            {
            });


            return p;
        }

        // 【関数】戦闘ID取得
        public static long GetEntry_battle_id(string id)
        {
            // Returns the zero-based position of the first entry whose battle_id matches, counted
            // in the collection's enumeration order. The result is not a key, and it is -1 when
            // nothing matches.
            long setNum = 0;
            long sNum = -1;
            foreach (var s in Global.param.master.mst_battle_list)
            {
                if (s.Value.battle_id == id)
                {
                    sNum = setNum;
                    break;
                }

                setNum++;
            }

            return sNum;
        }

        // 【関数】敵の戦闘作戦取得
        public static List<BATTLE_STAT> setEnemyBattle(string bid)
        {
            List<BATTLE_STAT> se = new List<BATTLE_STAT>();

            // The battle record is looked up directly by the key bid.
            NR_parts_mst_battle b = Global.param.master.mst_battle_list[bid];
            // Builds up to six condition/action pairs in slot order. A slot with a null condition
            // is skipped but does not stop the scan, so slots 1 and 3 alone give two entries. The
            // action id is not checked.
            if (b.battle_condition_id_1 != null)
                se.Add(new BATTLE_STAT(b.battle_condition_id_1, b.battle_action_id_1));

            if (b.battle_condition_id_2 != null)
                se.Add(new BATTLE_STAT(b.battle_condition_id_2, b.battle_action_id_2));

            if (b.battle_condition_id_3 != null)
                se.Add(new BATTLE_STAT(b.battle_condition_id_3, b.battle_action_id_3));

            if (b.battle_condition_id_4 != null)
                se.Add(new BATTLE_STAT(b.battle_condition_id_4, b.battle_action_id_4));

            if (b.battle_condition_id_5 != null)
                se.Add(new BATTLE_STAT(b.battle_condition_id_5, b.battle_action_id_5));

            if (b.battle_condition_id_6 != null)
                se.Add(new BATTLE_STAT(b.battle_condition_id_6, b.battle_action_id_6));

            MLDebug.Action(delegate ()
            {
            });

            return se;
        }

        // 【関数】プレイヤースキル取得
        public static SKILL PlayerSkillSet(string id,int lv,int index)
        {
            SKILL s = new SKILL();
            // The level is formatted to at least two digits: 3 becomes "03" and 12 stays "12". A
            // level of 100 or more yields three digits and can never equal the two-character
            // suffix it is compared with.
            string numsToLv=string.Format("{0:00}",lv);

            foreach(var kvp in Global.param.master.mst_skill_detail_list)
            {
                var d=kvp.Value;
                // A detail matches when its skill_id equals id and the last two characters of its
                // skill_detail_id equal the formatted level. The first such detail in enumeration
                // order wins.
                if (d.skill_id == id
                        && d.skill_detail_id.Substring(d.skill_detail_id.Length-2) == numsToLv)
                {
                    MLDebug.Action(delegate ()
                    {
                    });

                    // A use_max of 0 is stored as -1; any other value is kept.
                    int setUseMax;
                    if (d.use_max != 0) setUseMax = d.use_max;
                    else setUseMax = -1;

                    {
                        // The turn and speed of the new skill come from the skillEffect table
                        // through its effect id, so an effect missing from that table gives
                        // ST_NONE and speed 0.
                        s = new SKILL(d.skill_detail_id, index, 0, d.timing_1, d.use_condition, d.val, setUseMax, d.skill_effect_id, get_skilleffect_turn(d.skill_effect_id), get_skilleffect_speed(d.skill_effect_id), d.target_1, d.target_2, d.target_3);
                        s.skill_id = d.skill_id;
                        return s;
                    }
                }
            }

            // When no detail matches, a default-constructed SKILL is returned rather than null.
            return s;
        }
        
        // 【関数】指定タイミング（SKILL_TURN）のスキルを抽出
        public static List<SKILL> skill_search(List<SKILL> s, SKILL_TURN t)
        {
            // Keeps only the skills whose turn equals t, in their original order, in a new list.
            List<SKILL> sl = new List<SKILL>();

            foreach (SKILL se in s)
            {
                if (se.turn == t)
                    sl.Add(se);
            }

            return sl;

        }

        //【関数】指定タイミング（SKILL_TURN）のスキルを抽出（追加）
        public static List<SKILL> skill_search(int id, SKILL_TURN t)
        {
            List<SKILL> s = new List<SKILL>();

            // Only indices below 10 are read, as positions in playerList. For any other index the
            // result is an empty list.
            if (id < 10)
            {
                s = skill_search(playerList[id].skillEntry, t);
                if (playerList[id].ride == true)
                {
                    // A character that rides adds the matching skills of the tank at the same
                    // index in tankList, placed after its own.
                    s.AddRange(skill_search(tankList[id].skillEntry, t));
                }
            }

            return s;
        }

        // 【関数】指定スキルID(orig:sid)のスキルを抽出
        // ソートするレベルの計算指標に効果値を使用
        public static List<SKILL> skill_search_id(List<SKILL> sl, string sid)
        {
            // Despite the name, this compares effect_id, the same test skill_search_effect_id
            // makes.
            List<SKILL> s = new List<SKILL>();

            foreach (SKILL se in sl)
            {
                if (se.effect_id == sid)
                    s.Add(se);
            }

            if(s.Count!=0)
            {
                // Sorts the matches by val, largest first: vals 10, 30 and 20 become 30, 20, 10.
                // List.Sort is not stable, so skills with equal val may come back in any order.
                s.Sort((SKILL a,SKILL b) => {return b.val - a.val;});
            }
            return s;
        }

        //【関数】指定スキルID（SKILL_EFFECT）のスキルを抽出（追加）
        public static List<SKILL> skill_search_id(int id, string sid)
        {
            List<SKILL> s = new List<SKILL>();

            if (id < 10)
            {
                // The character's list and the tank's list are each sorted on their own and then
                // joined, so the result as a whole is not sorted. Player vals [20, 5] and tank
                // vals [15] give [20, 5, 15].
                s = skill_search_id(playerList[id].skillEntry, sid);
                if (playerList[id].ride == true)
                {
                    s.AddRange(skill_search_id(tankList[id].skillEntry, sid));
                }
            }

            return s;
        }

        // 【関数】指定スキル効果ID(orig:eid)のスキルを抽出
        // ソートするレベルの計算指標に効果値を使用
        public static List<SKILL> skill_search_effect_id(List<SKILL> sl, string eid)
        {
            // Same filter and ordering as skill_search_id, so both return equal lists for the same
            // arguments.
            List<SKILL> s = new List<SKILL>();

            foreach (SKILL se in sl)
            {
                if (se.effect_id == eid)
                    s.Add(se);
            }

            if (s.Count != 0)
            {
                // Sorts by val in descending order, as in skill_search_id.
                s.Sort((SKILL a,SKILL b) => {return b.val - a.val;});
            }

            return s;
        }

        //【関数】指定スキル効果ID（SKILL_EFFECT）のスキルを抽出（追加）
        public static List<SKILL> skill_search_effect_id(int id, string eid)
        {
            List<SKILL> s = new List<SKILL>();

            if (id < 10)
            {
                // Same index rule as the other index-based searches: below 10 reads playerList,
                // the tank's skills follow when the character rides, and each half is sorted
                // separately.
                s = skill_search_effect_id(playerList[id].skillEntry, eid);
                if (playerList[id].ride == true)
                {
                    s.AddRange(skill_search_effect_id(tankList[id].skillEntry, eid));
                }
            }

            return s;
        }
    }
}
