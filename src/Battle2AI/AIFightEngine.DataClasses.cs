/*
 * Defines the data types the battle engine works with in one fight: weapon stats, attack and
 * weapon lists, action entries, abnormal states, placement areas and groups, enemy entries, skills
 * and the per-unit battle state. CHARADATA_AI is the hub. Its *SkillSet methods read equipped
 * items from Global.param.user and the matching rows from Global.param.master. From these they add
 * SKILL entries, WEAPON_STAT entries and stat additions to the unit. For each calculation pass,
 * skill_calc_init resets the stat accumulators and weapon bonuses, and skill_calc then folds the
 * base params, accumulators and multipliers into statFinal. WEAPON_STAT records whether it came
 * from a master row or a user row, so WEAPON_LIST.setData can look its name up in the matching
 * table.
 */
using System;
using System.Collections.Generic;

namespace Battle2AI
{
    /// <summary>
    /// 戦闘エンジン
    /// </summary>
    public partial class AIFightEngine
    {
        #region WEAPON_STAT

        /// <summary>
        /// 武器ステータスパラメータ保持用クラス
        /// </summary>
        public partial class WEAPON_STAT
        {
            /// <summary>
            /// Fills the weapon from a user-owned tank part row. Each stat is the row's base value
            /// plus its add_ bonus, and sp becomes hp. mst is set to false, so lid is the key later
            /// used for user-table name lookups. For bullets, a WK_VICE weapon gets -1. Otherwise
            /// the bullet argument wins unless it is -1, in which case the row's bullet_num is
            /// used. For example, bullet 4 gives 4, and bullet -1 with a bullet_num of 12 gives 12.
            /// </summary>
            public void setSatatus(NR_parts_user_tank_parts e, long i, int bullet = -1)
            {
                lid = i;
                mst = false;
                sid = e.item_id;
                hit = e.hit + e.add_hit;
                offense = e.offense + e.add_offense;
                avoidance = e.avoidance + e.add_avoidance;
                defense = e.defense + e.add_defense;
                speed = e.speed + e.add_speed;
                hp = e.sp + e.add_sp;
                bonus_attr_val_1 = e.bonus_attr_val_1 + e.add_bonus_attr_val_1;
                bonus_attr_val_2 = e.bonus_attr_val_2 + e.add_bonus_attr_val_2;
                bonus_type_val = e.bonus_type_val + e.add_bonus_type_val;
                kind = e.kind;
                attack_count_min = e.attack_count_min;
                attack_count_max = e.attack_count_max;
                attack_target_type = e.attack_target_type;
                // The kind check comes first, so a WK_VICE weapon reports -1 even when an explicit
                // bullet count is passed.
                if (kind == (int)WP_KIND.WK_VICE)
                {
                    bullet_num = -1;
                }
                else if (bullet == -1)
                {
                    bullet_num = e.bullet_num;
                }
                else
                {
                    bullet_num = bullet;
                }
                // offense_plus starts at 0 and is zeroed again by skill_calc_init. skill_calc adds
                // it to offense for the selected weapon only.
                offense_plus = 0;
            }



            /// <summary>
            /// Master-row variant. It copies the base stats without any add_ bonus and sets mst to
            /// true, so WEAPON_LIST.setData looks the name up by sid in the master tables. When
            /// bullet is -1 it falls back to bullet_num_max instead of bullet_num. For example, a
            /// bullet_num_max of 20 with bullet -1 gives 20, and WK_VICE still forces -1.
            /// </summary>
            public void setSatatus(NR_parts_mst_tank_parts e, long i, int bullet = -1)
            {
                lid = i;
                mst = true;
                sid = e.item_id;
                hit = e.hit;
                offense = e.offense;
                avoidance = e.avoidance;
                defense = e.defense;
                speed = e.speed;
                hp = e.sp;
                bonus_attr_val_1 = e.bonus_attr_val_1;
                bonus_attr_val_2 = e.bonus_attr_val_2;
                bonus_type_val = e.bonus_type_val;
                kind = e.kind;
                attack_count_min = e.attack_count_min;
                attack_count_max = e.attack_count_max;
                attack_target_type = e.attack_target_type;
                if (kind == (int)WP_KIND.WK_VICE)
                {
                    bullet_num = -1;
                }
                else if (bullet == -1)
                {
                    bullet_num = e.bullet_num_max;
                }
                else
                {
                    bullet_num = bullet;
                }
                offense_plus = 0;
            }
        }
        #endregion

        #region ATTACK_LIST

        /// <summary>
        /// 攻撃音声用保存データ
        /// </summary>
        public class ATTACK_LIST
        {
            /// <summary>
            /// 選択された武器
            /// </summary>
            public int selectWeapon;

            /// <summary>
            /// 使用した回数
            /// </summary>
            public int count;

            public ATTACK_LIST()
            {
                selectWeapon = 0;
                count = 0;
            }
        }
        #endregion

        #region WEAPON_LIST

        /// <summary>
        /// 攻撃数(ターゲット数)用データ。
        /// 装備している武器ごとに攻撃できる数が
        /// 武器のビット数分が格納できる。
        /// 
        /// 1 << n(n:WEAPON_STAT*.attack_target_type)
        /// で対象者を攻撃可能かどうか
        /// </summary>
        public class WEAPON_LIST
        {
            /// <summary>
            /// 攻撃武器のsid。
            /// バトルログ(攻撃スクリプト)に出力される
            /// </summary>
            public string sid;

            /// <summary>
            /// 攻撃武器の名称
            /// </summary>
            public string name;

            /// <summary>
            /// ターゲットID
            /// </summary>
            public int attack_target_type;

            /// <summary>
            /// 残り弾数
            /// </summary>
            public int bullet;

            /// <summary>
            /// コンストラクタ
            /// </summary>
            public WEAPON_LIST()
            {
                sid = string.Empty;
                name = string.Empty;
                attack_target_type = 0;
                // bullet starts at -1, the same value setSatatus gives a WK_VICE weapon.
                bullet = -1;
            }

            /// <summary>
            /// 外部から各データをセットするためのメソッド
            /// </summary>
            /// <param name="w"></param>
            /// <param name="u"></param>
            public void setData(WEAPON_STAT w, UNIT_TYPE u)
            {
                // The name lookup depends on both the unit type and w.mst. A PLAYER unit reads the
                // character weapon tables, and any other unit type reads the tank parts tables.
                // Master entries are keyed by the string sid and user entries by the numeric lid.
                // So a WEAPON_STAT built by the master setSatatus needs its sid in the master
                // table, and one built by the user overload needs its lid in the user table.
                sid = w.sid;
                
                if (u == UNIT_TYPE.PLAYER)
                {
                    if (w.mst)
                    {
                        // マスターの武器
                        name = Global.param.master.mst_character_weapon_list[w.sid].name;
                    }
                    else
                    {
                        // ユーザーの武器
                        name = Global.param.user.user_character_weapon_list[w.lid].name;
                    }
                }
                else
                {
                    // タンクパーツ
                    if (w.mst)
                    {
                        // マスターのタンクパーツ
                        name = Global.param.master.mst_tank_parts_list[w.sid].name;
                    }
                    else
                    {
                        // ユーザーのタンクパーツ
                        name = Global.param.user.user_tank_parts_list[w.lid].name;
                    }
                }

                attack_target_type = w.attack_target_type;
                // bullet takes the weapon's current bullet_num as set by setSatatus, so it is -1
                // for a WK_VICE weapon.
                bullet = w.bullet_num;
            }
        }
        #endregion

        #region BATTLE_STAT

        /// <summary>
        /// バトルアクション
        /// </summary>
        [Serializable]
        public class BATTLE_STAT
        {
            /// <summary>
            /// 行動一覧のインデックス
            /// </summary>
            public int lid;

            /// <summary>
            /// 条件ID
            /// </summary>
            public string battle_condition_id;

            /// <summary>
            /// 行動ID
            /// </summary>
            public string battle_action_id;

            /// <summary>
            /// 行動種別
            /// </summary>
            public int battle_action_type;

            /// <summary>
            /// 適用回数
            /// </summary>
            public int limit_count;

            /// <summary>
            /// コンストラクタ(空)
            /// </summary>
            public BATTLE_STAT()
            {
                lid = 0;
                battle_condition_id = string.Empty;
                battle_action_id = string.Empty;
                battle_action_type = 0;
                // The empty constructor keeps limit_count at 0. The copy constructor and setData
                // both turn a 0 into -1 instead.
                limit_count = 0;
            }

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="b"></param>
            public BATTLE_STAT(BATTLE_STAT b)
            {
                lid = b.lid;
                battle_condition_id = b.battle_condition_id;
                battle_action_id = b.battle_action_id;
                battle_action_type = b.battle_action_type;
                // A limit_count of 0 becomes -1, and every other value passes through unchanged,
                // so copying a copy is stable. For example, 0 gives -1 and 3 gives 3.
                limit_count = b.limit_count != 0 ? b.limit_count : -1;
            }

            /// <summary>
            /// This constructor sets no field itself. If setData finds no matching action, the
            /// strings stay null and the numbers 0, which are the language defaults.
            /// </summary>
            public BATTLE_STAT(string cond, string id)
            {
                setData(cond, id);
            }

            /// <summary>
            /// 値をセット
            /// </summary>
            /// <param name="cond">条件</param>
            /// <param name="id">行動</param>
            public void setData(string cond, string id)
            {
                // lid is the zero-based position of the first entry whose battle_action_id equals
                // id, counted in the enumeration order of mst_battle_action_list rather than taken
                // from the dictionary key. For example, a match on the third entry visited gives
                // lid 2. The loop stops at the first match, and if nothing matches, no field is
                // written.
                int num = 0;
                foreach (KeyValuePair<string, NR_parts_mst_battle_action> data in Global.param.master.mst_battle_action_list)
                {
                    if (data.Value.battle_action_id == id)
                    {
                        lid = num;
                        battle_condition_id = cond;
                        battle_action_id = id;
                        battle_action_type = data.Value.battle_action_type;
                        // A master limit_count of 0 is stored as -1, the same rule the copy
                        // constructor applies.
                        limit_count = data.Value.limit_count != 0 ? data.Value.limit_count : -1;

                        break;
                    }
                    num++;
                }
            }
        }
        #endregion

        #region ABNORMAL

        /// <summary>
        /// 異常状態
        /// </summary>
        [Serializable]
        public class ABNORMAL
        {
            /// <summary>
            /// 異常ID番号.
            /// </summary>
            public ABNORMAL_ID type;

            /// <summary>
            /// 異常状態グループ.
            /// </summary>
            public ABNORMAL_GRP group;

            public int num_a;
            public int num_b;
            public int num_c;
            public int num_d;
            public int is_apply_tank;
            public int is_apply_character;

            /// <summary>
            /// コンストラクタ
            /// </summary>
            public ABNORMAL()
            {
                type = ABNORMAL_ID.NONE;
                group = ABNORMAL_GRP.NONE;
                num_a = 0;
                num_b = 0;
                num_c = 0;
                num_d = 0;
                is_apply_tank = 0;
                is_apply_character = 0;
            }

            /// <summary>
            /// Sets every field from the arguments in order: t and g, then a to d into num_a to
            /// num_d, ta into is_apply_tank and ch into is_apply_character.
            /// </summary>
            public ABNORMAL(ABNORMAL_ID t, ABNORMAL_GRP g, int a, int b, int c, int d, int ta, int ch)
            {
                type = t;
                group = g;
                num_a = a;
                num_b = b;
                num_c = c;
                num_d = d;
                is_apply_tank = ta;
                is_apply_character = ch;
            }

            /// <summary>
            /// Copies all eight fields one by one. CHARADATA_AI.copy does not use this constructor;
            /// it shares the bAbnr_state list itself.
            /// </summary>
            public ABNORMAL(ABNORMAL a)
            {
                type = a.type;
                group = a.group;
                num_a = a.num_a;
                num_b = a.num_b;
                num_c = a.num_c;
                num_d = a.num_d;
                is_apply_tank = a.is_apply_tank;
                is_apply_character = a.is_apply_character;
            }
        }
        #endregion

        #region AREA

        /// <summary>
        /// エリア1エントリー独自表現
        /// </summary>
        [Serializable]
        public class AREA
        {
            /// <summary>
            /// パターン.
            /// </summary>
            public string pattern;

            /// <summary>
            /// 最大エントリー設定. 
            /// </summary>
            public int entryMax;

            public int size;

            /// <summary>
            /// 格納されるエリア番号.
            /// </summary>
            public int place;

            /// <summary>
            /// 入場エントリーリスト.
            /// </summary>
            public List<int> entry;

            /// <summary>
            /// グループ情報
            /// </summary>
            public List<int> gentry;

            /// <summary>
            /// エリア1エントリー初期化
            /// </summary>
            public AREA()
            {
                // entryMax starts at -1 and size and place at 0. entry gets an empty list, while
                // gentry is not allocated here and stays null until something assigns it.
                pattern = string.Empty;
                entryMax = -1;
                size = 0;
                place = 0;
                entry = new List<int>();
            }
        }
        #endregion

        #region GROUP

        /// <summary>
        /// グループ単位情報
        /// </summary>
        [Serializable]
        public class GROUP
        {
            /// <summary>
            /// グループIDに対応した配置エリアグループ番号。
            /// </summary>
            public int area_id;

            /// <summary>
            /// グループ管理。
            /// エントリー番号の格納用。
            /// </summary>
            public List<int> entry;

            /// <summary>
            /// グループ単位情報
            /// </summary>
            public GROUP()
            {
                // area_id starts at 0 and entry at an empty list, so entry numbers can be added to
                // a new group straight away.
                area_id = 0;
                entry = new List<int>();
            }
        }
        #endregion

        #region ENEMY_LIST

        /// <summary>
        /// 敵エントリー
        /// </summary>
        [Serializable]
        public class ENEMY_LIST
        {
            /// <summary>
            /// エントリーの番号
            /// </summary>
            public int index;

            /// <summary>
            /// モブ敵ID
            /// </summary>
            public string enemy_id;

            /// <summary>
            /// 名前
            /// </summary>
            public string name;

            /// <summary>
            /// 敵LV
            /// </summary>
            public int enemy_lv;

            public int enemy_no;            

            /// <summary>
            /// グループ番号
            /// </summary>
            public int group_id;

            /// <summary>
            /// フレーム座標設定
            /// </summary>
            public string encount_pattern_id;

            /// <summary>
            /// ドロップ連番ID
            /// </summary>
            public int dropitem;

            public float up_gold;

            /// <summary>
            /// ユニットID
            /// </summary>
            public Guid unit_guid;

            /// <summary>
            /// 最大HP
            /// </summary>
            public double hp_max;

            /// <summary>
            /// 敵エントリー_初期化
            /// </summary>
            public ENEMY_LIST()
            {
                // unit_guid and hp_max are not set here, so they keep the language defaults
                // Guid.Empty and 0.
                index = 0;
                enemy_id = string.Empty;
                name = string.Empty;
                enemy_lv = 0;
                enemy_no = 0;
                group_id = 0;
                encount_pattern_id = string.Empty;
                dropitem = 0;
                up_gold = 0f;
            }

            /// <summary>
            /// 敵エントリーコンストラクタ
            /// </summary>
            /// <param name="id">配列番号</param>
            /// <param name="en">OCMのenemyId</param>
            /// <param name="nm">OCMのname</param>
            /// <param name="lv">OCMのlv</param>
            public ENEMY_LIST(int id, string en, string nm, int lv, double hpmax, int gid = 0, string a = "", int dpi = 0, float upg = 0.0f, int eno = 0)
            {
                // The optional arguments map as follows: gid to group_id, a to encount_pattern_id,
                // dpi to dropitem, upg to up_gold and eno to enemy_no. unit_guid is not set and
                // stays Guid.Empty.
                index = id;
                enemy_id = en;
                name = nm;
                enemy_lv = lv;
                enemy_no = eno;
                group_id = gid;
                encount_pattern_id = a;
                dropitem = dpi;
                up_gold = upg;
                hp_max = hpmax;
            }

            /// <summary>
            /// 敵エントリーコンストラクタ
            /// </summary>
            /// <param name="id">配列番号</param>
            /// <param name="en">OCMのenemyId</param>
            /// <param name="nm">OCMのname</param>
            /// <param name="lv">OCMのlv</param>
            /// <param name="guid">個体ID</param>
            public ENEMY_LIST(int id, string en, string nm, int lv, double hpmax, Guid guid, int gid = 0, string a = "", int dpi = 0, float upg = 0.0f, int eno = 0)
            {
                // Same as the overload above but also stores the guid. A Guid in the sixth
                // position is what selects this overload over the one without it.
                index = id;
                enemy_id = en;
                name = nm;
                enemy_lv = lv;
                enemy_no = eno;
                group_id = gid;
                encount_pattern_id = a;
                dropitem = dpi;
                up_gold = upg;
                unit_guid = guid;
                hp_max = hpmax;
            }
        }
        #endregion

        #region SKILL

        /// <summary>
        /// スキルテーブル
        /// </summary>
        [Serializable]
        public class SKILL
        {
            /// <summary>
            /// スキルＩＤ
            /// </summary>
            public string sid;

            public string skill_id;

            /// <summary>
            /// 所有者
            /// </summary>
            public int pid;

            /// <summary>
            /// 種別
            /// </summary>
            public int type;

            /// <summary>
            /// 発動タイミング
            /// </summary>
            public int timing;

            /// <summary>
            /// 条件
            /// </summary>
            public int condition;

            /// <summary>
            /// 倍率:稼働時間や100倍して整数化して持っておく
            /// </summary>
            public int val;

            /// <summary>
            /// 回数:残り
            /// </summary>
            public int count;

            /// <summary>
            /// 回数:最大値
            /// </summary>
            public int cmax;

            /// <summary>
            /// 演出
            /// </summary>
            public string effect_id;

            /// <summary>
            /// ターゲットの優先
            /// </summary>
            public int target_1;

            public int target_2;

            public int target_3;

            /// <summary>
            /// 発動ターン
            /// </summary>
            public SKILL_TURN turn;

            /// <summary>
            /// 早いほど優先表示
            /// </summary>
            public int speed;

            /// <summary>
            /// コンストラクタ
            /// </summary>
            public SKILL()
            {
                sid = string.Empty;
                skill_id = string.Empty;
                pid = 0;
                type = 0;
                timing = 0;
                condition = 0;
                val = 0;
                count = 0;
                cmax = 0;
                effect_id = string.Empty;
                target_1 = 0;
                target_2 = 0;
                target_3 = 0;
                turn = SKILL_TURN.ST_NONE;
                speed = 0;
            }

            /// <summary>
            /// val is the pval string parsed by ParseUtil.ParseInt. count and cmax both start at
            /// pcount, so for example 3 gives 3 remaining out of a maximum of 3. skill_id is not
            /// assigned here and stays null.
            /// </summary>
            public SKILL(string s_id, int p_id, int ptype, int ptiming, int pcondition, string pval, int pcount, string peffect_id, SKILL_TURN pturn, int spd, int t1 = 0, int t2 = 0, int t3 = 0)
            {
                sid = s_id;
                pid = p_id;
                type = ptype;
                timing = ptiming;
                condition = pcondition;
                val = ParseUtil.ParseInt(pval, false);
                count = pcount;
                cmax = pcount;
                effect_id = peffect_id;
                turn = pturn;
                speed = spd;
                target_1 = t1;
                target_2 = t2;
                target_3 = t3;
            }
        }
        #endregion

        #region SKILL_EFFECT

        /// <summary>
        /// スキル演出情報
        /// </summary>
        [Serializable]
        public struct SKILL_EFFECT
        {
            /// <summary>
            /// スキル演出ID
            /// </summary>
            public string skilleffect_id;

            /// <summary>
            /// 優先ターン
            /// </summary>
            public SKILL_TURN turn;

            /// <summary>
            /// 表示優先度
            /// </summary>
            public int speed;

            /// <summary>
            /// コンストラクタ
            /// </summary>
            /// <param name="s">スキル演出ID</param>
            /// <param name="t">優先ターン</param>
            /// <param name="spd">表示優先度</param>
            public SKILL_EFFECT(string s, SKILL_TURN t, int spd)
            {
                skilleffect_id = s;
                turn = t;
                speed = spd;
            }
        }
        #endregion

        #region CHARADATA_AI

        /// <summary>
        /// 戦闘用キャラクター情報
        /// </summary>
        [Serializable]
        public partial class CHARADATA_AI
        {
            /// <summary>
            /// 配列番号
            /// </summary>
            public int index;

            /// <summary>
            /// キャラクターはuser_character id　
            /// タンクはuser_tank　id
            /// </summary>
            public long id;

            /// <summary>
            /// モブ敵ID
            /// </summary>
            public string enemy_id;

            /// <summary>
            /// キャラクター or タンク
            /// </summary>
            public UNIT_TYPE memberType;

            public int character_class;

            /// <summary>
            /// 名前
            /// </summary>
            public string name;

            /// <summary>
            /// 性別
            /// </summary>
            public int gender;

            /// <summary>
            /// レベル
            /// </summary>
            public int level;

            /// <summary>
            /// 経験値
            /// </summary>
            public int exp;

            public int attackOrder;

            /// <summary>
            /// 基本ステータス
            /// </summary> 
            public PARAM_AI param;

            /// <summary>
            /// 計算用格納先
            /// </summary>
            public PARAM_AI cparam;

            /// <summary>
            /// プレイヤーの武器のOffset値一時格納先
            /// </summary> 
            public PARAM_AI poffs;

            /// <summary>
            /// 武器ステータス
            /// </summary>
            public List<WEAPON_STAT> weaponStat;

            /// <summary>
            /// 選択されている武器番号.
            /// </summary>
            public int selectWeapon;

            /// <summary>
            /// アーマーのスキル反映による防御値格納用
            /// </summary>
            public int armorDefense;

            /// <summary>
            /// statAddSub, statMull and statEnemy are reset by skill_calc_init and read by
            /// skill_calc. statFinal receives every result skill_calc computes.
            /// </summary>
            public CALC_STAT statAddSub;

            public CALC_STAT statMull;

            public CALC_STAT statEnemy;
            
            public CALC_STAT statFinal;

            /// <summary>
            /// pasAddSub and pasMull also enter every skill_calc formula, but skill_calc_init never
            /// resets them, so their values carry across passes.
            /// </summary>
            public CALC_STAT pasAddSub;

            public CALC_STAT pasMull;

            /// <summary>
            /// 防御%増減
            /// </summary>
            public int defMull;

            /// <summary>
            /// 防御増減
            /// </summary>
            public int defAddsub;

            /// <summary>
            /// バトル終了までのサーチスキップの管理用
            /// </summary>
            public int skip_target;

            public bool escapePlayer;

            /// <summary>
            /// 現在HP残量
            /// </summary>
            public double hp;

            /// <summary>
            /// 最大HP
            /// </summary>
            public double hp_max;

            /// <summary>
            /// 現在LP残量
            /// </summary>
            public int lp;

            /// <summary>
            /// 最大LP
            /// </summary>
            public int lp_max;

            /// <summary>
            /// タンク乗車フラグ
            /// </summary>
            public bool ride;

            /// <summary>
            /// 状態異常ー耐性
            /// </summary>
            public int regist_abnormal;

            /// <summary>
            /// 状態異常
            /// </summary>
            public List<ABNORMAL> bAbnr_state;

            /// <summary>
            /// 状態異常ー排他
            /// </summary>
            public int bAbnr_exclusion;

            /// <summary>
            /// 隠密
            /// </summary>
            public int bHide;

            /// <summary>
            /// 死亡
            /// </summary>
            public bool dead;

            #region ポジティブスキル様
            /// <summary>
            /// スキルテーブル
            /// </summary>
            public List<SKILL> skillEntry;
            public List<SKILL> shellEntry;
            public List<SKILL> otherEntry;
            #endregion

            /// <summary>
            /// エリア番号
            /// </summary>
            public int chrArea;

            /// <summary>
            /// グループ番号
            /// </summary>
            public int groupArea;

            /// <summary>
            /// 自キャラクターパーティの場合のキャラクターの戦闘方法一覧のバトルIDが格納される。
            /// 自キャラクターが戦闘方法を参照するインデックスとなるデータ。
            /// </summary>
            public string battle_id;

            /// <summary>
            /// ext_mst_party
            /// </summary>
            public long bid;

            /// <summary>
            /// 陣形ID.初期配置ー陣形を適用
            /// </summary>
            public string pattern_id;

            /// <summary>
            /// 戦闘方法.キャラクター行動
            /// </summary>
            public List<BATTLE_STAT> battleStat;

            /// <summary>
            /// 選択されている行動番号.
            /// </summary>
            public int selectBattle;

            public int bwk;

            public List<int> btbl;

            public int dig;

            public Guid unit_guid;

            /// <summary>
            /// 配列情報を初期化
            /// </summary>
            public CHARADATA_AI()
            {
                // index, id, selectWeapon, chrArea, groupArea and selectBattle start at -1.
                // skill_calc checks selectWeapon against -1 before using it as a weaponStat index.
                index = -1;
                id = -1;
                enemy_id = string.Empty;
                memberType = UNIT_TYPE.NONE;
                character_class = 0;
                name = string.Empty;
                gender = 0;
                level = 0;
                exp = 0;
                attackOrder = 0;

                param = new PARAM_AI();
                cparam = new PARAM_AI();
                poffs = new PARAM_AI(0);

                weaponStat = new List<WEAPON_STAT>();

                selectWeapon = -1;

                armorDefense = 0;

                // statMull is seeded with 1 while the other CALC_STAT fields get 0.
                // skill_calc_init clears statMull with 1 in the same way. pasAddSub and pasMull
                // are set here and in copy only.
                statAddSub = new CALC_STAT(0);
                statMull = new CALC_STAT(1);
                statEnemy = new CALC_STAT(0);
                statFinal = new CALC_STAT(0);
                pasAddSub = new CALC_STAT(0);
                pasMull = new CALC_STAT(0);

                defMull = 0;
                defAddsub = 0;

                escapePlayer = false;

                skip_target = 0;

                hp = 0;
                hp_max = 0;
                lp = 0;
                lp_max = 0;

                ride = false;

                regist_abnormal = 0;
                bAbnr_state = new List<ABNORMAL>();
                bAbnr_exclusion = 0;
                bHide = 0;
                dead = false;

                skillEntry = new List<SKILL>();
                shellEntry = new List<SKILL>();
                otherEntry = new List<SKILL>();

                chrArea = -1;
                groupArea = -1;

                battle_id = string.Empty;
                bid = 0;
                pattern_id = string.Empty;
                battleStat = new List<BATTLE_STAT>();
                selectBattle = -1;

                bwk = 0;
                btbl = new List<int>();
                dig = 0;
            }

            /// <summary>
            /// nowBattleのキャラクター情報をコピーして初期化
            /// </summary>
            public void copy(CHARADATA_AI a)
            {
                // Scalar fields are copied by value, and param, cparam, poffs and the CALC_STAT
                // fields are filled in place through their own copy methods. The list fields
                // bAbnr_state, skillEntry, shellEntry, otherEntry, battleStat and btbl are
                // assigned, not duplicated: they become the same list objects as a's, so adding or
                // removing items affects both units.
                index = a.index;
                id = a.id;
                enemy_id = a.enemy_id;
                memberType = a.memberType;
                character_class = a.character_class;
                name = a.name;
                gender = a.gender;
                level = a.level;
                exp = a.exp;
                attackOrder = a.attackOrder;

                param.copy(a.param);
                cparam.copy(a.cparam);
                poffs.copy(a.poffs);
                // weaponStat gets a new list holding the same WEAPON_STAT objects. Adding or
                // removing weapons stays separate, but skill_calc_init zeroing offense_plus on
                // this unit also changes the source unit's weapons.
                weaponStat = new List<WEAPON_STAT>(a.weaponStat);

                selectWeapon = a.selectWeapon;

                statAddSub.copy(a.statAddSub);
                statMull.copy(a.statMull);
                statEnemy.copy(a.statEnemy);
                statFinal.copy(a.statFinal);
                pasAddSub.copy(a.pasAddSub);
                pasMull.copy(a.pasMull);
               
                defMull = a.defMull;
                defAddsub = a.defAddsub;

                escapePlayer = a.escapePlayer;

                skip_target = a.skip_target;

                hp = a.hp;
                hp_max = a.hp_max;
                lp = a.lp;
                lp_max = a.lp_max;

                ride = a.ride;

                regist_abnormal = a.regist_abnormal;
                bAbnr_state = a.bAbnr_state;
                bAbnr_exclusion = a.bAbnr_exclusion;
                bHide = a.bHide;
                dead = a.dead;

                skillEntry = a.skillEntry;
                shellEntry = a.shellEntry;
                otherEntry = a.otherEntry;

                chrArea = a.chrArea;
                groupArea = a.groupArea;

                battle_id = a.battle_id;
                bid = a.bid;
                pattern_id = a.pattern_id;
                battleStat = a.battleStat;
                selectBattle = a.selectBattle;

                // bwk is reset to 0 rather than taken from a; btbl is still shared.
                bwk = 0;
                btbl = a.btbl;
                dig = a.dig;

                unit_guid = a.unit_guid;
            }

            /// <summary>
            /// Applies the armor row stored under id, and an id of 0 returns before any change.
            /// Each non-null skill_id_1 to skill_id_3 is resolved by PlayerSkillSet at the armor's
            /// skill_level, with this unit's index passed along. The row's defense is then added to
            /// armorDefense, and the row is passed to param.addSatatus.
            /// </summary>
            public void PlayerArmorSkillSet(long id)
            {
                if (id == 0)
                {
                    return;
                }

                SKILL s;

                int l = Global.param.user.user_character_armor_list[id].skill_level;
                MLDebug.Action(() => UnityEngine.Debug.Log("TaroArmor action : " + l));

                if (Global.param.user.user_character_armor_list[id].skill_id_1 != null)
                {
                    s = PlayerSkillSet(Global.param.user.user_character_armor_list[id].skill_id_1, l, index);
                    // A result whose sid is null is not added to skillEntry. The same check
                    // follows every PlayerSkillSet call in the methods below.
                    if (s.sid != null) skillEntry.Add(s);
                }
                if (Global.param.user.user_character_armor_list[id].skill_id_2 != null)
                {
                    s = PlayerSkillSet(Global.param.user.user_character_armor_list[id].skill_id_2, l, index);
                    if (s.sid != null) skillEntry.Add(s);
                }
                if (Global.param.user.user_character_armor_list[id].skill_id_3 != null)
                {
                    s = PlayerSkillSet(Global.param.user.user_character_armor_list[id].skill_id_3, l, index);
                    if (s.sid != null) skillEntry.Add(s);
                }

                //防御増加分の数値も記録しておいて、
                //防御無視系のスキル時にキャラクターの防御数字から減算することで対応。
                armorDefense += Global.param.user.user_character_armor_list[id].defense;
                param.addSatatus(Global.param.user.user_character_armor_list[id], true, true);
            }

            /// <summary>
            /// Follows the same flow as PlayerArmorSkillSet for a weapon row: an id of 0 returns at
            /// once, and up to three skills are resolved at the weapon's skill_level. Instead of
            /// adding stats to param, it builds a WEAPON_STAT from the row with id as lid and
            /// appends it to weaponStat. No bullet argument is passed, so setSatatus uses its -1
            /// default.
            /// </summary>
            public void PlayerWeaponSkillSet(long id)
            {
                if (id == 0)
                {
                    return;
                }

                SKILL s;

                int l = Global.param.user.user_character_weapon_list[id].skill_level;
                MLDebug.Action(() => UnityEngine.Debug.Log("TaroWeapon action : " + l));

                if (Global.param.user.user_character_weapon_list[id].skill_id_1 != null)
                {
                    s = PlayerSkillSet(Global.param.user.user_character_weapon_list[id].skill_id_1, l, index);
                    if (s.sid != null) skillEntry.Add(s);
                }

                if (Global.param.user.user_character_weapon_list[id].skill_id_2 != null)
                {
                    s = PlayerSkillSet(Global.param.user.user_character_weapon_list[id].skill_id_2, l, index);
                    if (s.sid != null) skillEntry.Add(s);
                }

                if (Global.param.user.user_character_weapon_list[id].skill_id_3 != null)
                {
                    s = PlayerSkillSet(Global.param.user.user_character_weapon_list[id].skill_id_3, l, index);
                    if (s.sid != null) skillEntry.Add(s);
                }

                WEAPON_STAT ws = new WEAPON_STAT();
                ws.setSatatus(Global.param.user.user_character_weapon_list[id], id);
                // The weapon's position in weaponStat is the number selectWeapon must hold for
                // skill_calc to use it.
                weaponStat.Add(ws);
            }

            /// <summary>
            /// Resolves the tank base stored under user key n. Its item_id is compared with
            /// tank_base_id on every master base row, and each matching row contributes its
            /// non-null skill ids at the user row's skill_level. The scan does not stop at the
            /// first match, so duplicate master rows add their skills more than once. Afterwards
            /// the user base row is passed to param.addSatatus.
            /// </summary>
            public void TankBaseSkillSet(long n)
            {
                if (n == 0)
                {
                    MLDebug.Action(() => UnityEngine.Debug.Log("TaroNothing : ROW "));
                    return;
                }

                SKILL s;

                string t = Global.param.user.user_tank_base_list[n].item_id;
                int l = Global.param.user.user_tank_base_list[n].skill_level;
                MLDebug.Action(() => UnityEngine.Debug.Log("TaroBase :" + t + "LV :" + l));

                foreach (KeyValuePair<string, NR_parts_mst_tank_base> data in Global.param.master.mst_tank_base_list)
                {
                    if (t == data.Value.tank_base_id)
                    {
                        if (data.Value.skill_id_1 != null)
                        {
                            s = PlayerSkillSet(data.Value.skill_id_1, l, index);
                            if (s.sid != null) skillEntry.Add(s);
                        }
                        if (data.Value.skill_id_2 != null)
                        {
                            s = PlayerSkillSet(data.Value.skill_id_2, l, index);
                            if (s.sid != null) skillEntry.Add(s);
                        }
                        if (data.Value.skill_id_3 != null)
                        {
                            s = PlayerSkillSet(data.Value.skill_id_3, l, index);
                            if (s.sid != null) skillEntry.Add(s);
                        }
                    }
                }

                param.addSatatus(Global.param.user.user_tank_base_list[n], true, true);
            }

            /// <summary>
            /// Uses the same lookup as TankBaseSkillSet, matching the part's item_id against the
            /// master item_id. The user row's type then decides its role. Type 1 becomes a
            /// WEAPON_STAT keyed by n, with the row's own bullet_num passed, and adds nothing to
            /// param. Every other type is passed to param.addSatatus and creates no weapon.
            /// </summary>
            public void TankPartsSkillSet(long n)
            {
                if (n == 0)
                {
                    MLDebug.Action(() => UnityEngine.Debug.Log("TaroNothing : ROW "));
                    return;
                }

                SKILL s;

                string t = Global.param.user.user_tank_parts_list[n].item_id;
                int l = Global.param.user.user_tank_parts_list[n].skill_level;
                MLDebug.Action(() => UnityEngine.Debug.Log("TaroMain :" + t + "LV :" + l));

                foreach (KeyValuePair<string, NR_parts_mst_tank_parts> data in Global.param.master.mst_tank_parts_list)
                {
                    if (t == data.Value.item_id)
                    {
                        if (data.Value.skill_id_1 != null)
                        {
                            s = PlayerSkillSet(data.Value.skill_id_1, l, index);
                            if (s.sid != null) skillEntry.Add(s);
                        }
                        if (data.Value.skill_id_2 != null)
                        {
                            s = PlayerSkillSet(data.Value.skill_id_2, l, index);
                            if (s.sid != null) skillEntry.Add(s);
                        }
                        if (data.Value.skill_id_3 != null)
                        {
                            s = PlayerSkillSet(data.Value.skill_id_3, l, index);
                            if (s.sid != null) skillEntry.Add(s);
                        }
                    }
                }

                MLDebug.Action(() => UnityEngine.Debug.Log("TaroMainType :" + Global.param.user.user_tank_parts_list[n].type));

                if (Global.param.user.user_tank_parts_list[n].type == 1)
                {
                    WEAPON_STAT ws = new WEAPON_STAT();
                    ws.setSatatus(Global.param.user.user_tank_parts_list[n], n, Global.param.user.user_tank_parts_list[n].bullet_num);
                    weaponStat.Add(ws);
                }
                else
                {
                    param.addSatatus(Global.param.user.user_tank_parts_list[n], true, true);
                }
            }

            /// <summary>
            /// Takes a comma-separated list of user tank part keys, such as "12,0,34". A null or
            /// empty string returns at once. Each element is parsed with Int64.Parse, which throws
            /// on an empty or non-numeric element such as the gap in "12,,34". Key 0 is skipped
            /// with a log line. For every other key, skills come from each master part with the
            /// same item_id.
            /// </summary>
            public void TankEtcSkillSet(string ls)
            {
                if (ls == null || ls.Length == 0)
                {
                    MLDebug.Action(() => UnityEngine.Debug.Log("TaroNothing : ROW "));
                    return;
                }

                string[] sArrayDt = ls.Split(',');
                MLDebug.Action(() => UnityEngine.Debug.Log("0 element : " + sArrayDt));

                foreach (string data in sArrayDt)
                {

                    SKILL s;

                    // Int64.Parse accepts leading and trailing white space, so "12, 34" yields
                    // both keys.
                    long n = Int64.Parse(data);
                    if (n != 0)
                    {
                        string t = Global.param.user.user_tank_parts_list[n].item_id;
                        int l = Global.param.user.user_tank_parts_list[n].skill_level;
                        MLDebug.Action(() => UnityEngine.Debug.Log("TaroSub :" + t + "LV :" + l));

                        foreach (KeyValuePair<string, NR_parts_mst_tank_parts> m in Global.param.master.mst_tank_parts_list)
                        {
                            if (t == m.Value.item_id)
                            {
                                if (m.Value.skill_id_1 != null)
                                {
                                    s = PlayerSkillSet(m.Value.skill_id_1, l, index);
                                    if (s.sid != null) skillEntry.Add(s);
                                }
                                if (m.Value.skill_id_2 != null)
                                {
                                    s = PlayerSkillSet(m.Value.skill_id_2, l, index);
                                    if (s.sid != null) skillEntry.Add(s);
                                }
                                if (m.Value.skill_id_3 != null)
                                {
                                    s = PlayerSkillSet(m.Value.skill_id_3, l, index);
                                    if (s.sid != null) skillEntry.Add(s);
                                }
                            }
                        }

                        // The user row feeds param by type: types 2 and 4 call addSatatus with
                        // (false, true), and type 3 with (false, false). Any other type changes no
                        // stats here and is never turned into a weapon.
                        if (Global.param.user.user_tank_parts_list[n].type == 2)
                        {
                            param.addSatatus(Global.param.user.user_tank_parts_list[n], false, true);
                        }
                        else if (Global.param.user.user_tank_parts_list[n].type == 3)
                        {
                            param.addSatatus(Global.param.user.user_tank_parts_list[n], false, false);
                        }
                        else if (Global.param.user.user_tank_parts_list[n].type == 4)
                        {
                            param.addSatatus(Global.param.user.user_tank_parts_list[n], false, true);
                        }
                    }
                    else
                    {
                        MLDebug.Action(() => UnityEngine.Debug.Log("TaroNothing : ROW"));
                    }
                }
            }

            /// <summary>
            /// Scans every user tank-other row and keeps those whose user_tank_id equals index - 1.
            /// For example, a unit with index 3 takes rows with user_tank_id 2. For each master row
            /// with the same tank_other_id, a SKILL is appended to otherEntry rather than
            /// skillEntry, so skill_get never returns it.
            /// </summary>
            public void TankOtherSkillSet()
            {
                foreach(KeyValuePair<long, NR_parts_user_tank_other> data in Global.param.user.user_tank_other_list)
                {
                    if (data.Value.user_tank_id != null && data.Value.user_tank_id == (index - 1))
                    {
                        foreach (KeyValuePair<string, NR_parts_mst_tank_other> o in Global.param.master.mst_tank_other_list)
                        {
                            if (o.Value.tank_other_id == data.Value.tank_other_id)
                            {
                                // val is parsed from the master val string, pid is the unit's
                                // index, and count is 1 for the tank_safty_amulet effect and -1
                                // for every other effect.
                                int v = ParseUtil.ParseInt(o.Value.val, false);
                                int t = -1;

                                if (o.Value.tank_other_effect_id == "tank_safty_amulet")
                                {
                                    t = 1;
                                }
                                // Only sid, pid, val, effect_id and count are set. The object
                                // initializer runs the parameterless SKILL constructor first, so
                                // every other field keeps its default, including turn ST_NONE.
                                otherEntry.Add(new SKILL { sid = o.Value.tank_other_id, pid = index, val = v, effect_id = o.Value.tank_other_effect_id, count = t });
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// スキル計算既定値初期化
            /// </summary>
            public void skill_calc_init()
            {
                // Resets the per-pass values that skill_calc reads. offense_plus on every weapon
                // goes to 0, statAddSub, statEnemy and statFinal are cleared with 0, statMull with
                // 1, and regist_abnormal returns to 0. pasAddSub, pasMull, defMull and defAddsub
                // are not touched and carry over.
                foreach (WEAPON_STAT e in weaponStat)
                {
                    e.offense_plus = 0;
                }

                statAddSub.clear(0);
                statMull.clear(1);
                statEnemy.clear(0);
                statFinal.clear(0);

                regist_abnormal = 0;
            }

            /// <summary>
            /// キャラクターのスキル反映後ステータス
            /// </summary>
            public void skill_calc()
            {
                // Weapon offense counts only for a unit whose index is below 10 and that has a
                // selected weapon; otherwise it contributes 0. selectWeapon must then be a valid
                // weaponStat position. Each stat below is (param + statAddSub + pasAddSub +
                // statEnemy) × statMull × pasMull. For example, a weapon with 30 offense and
                // offense_plus 5, param 100, statAddSub 10, pasAddSub 0, statEnemy −5 and both
                // multipliers 1 gives an offense of 140.
                int weaponOffense = 0;
                if (index < 10 && selectWeapon != -1)
                {
                    weaponOffense = weaponStat[selectWeapon].offense + weaponStat[selectWeapon].offense_plus;
                }

                //攻撃力
                statFinal.offense = (weaponOffense + param.offense + statAddSub.offense + pasAddSub.offense + statEnemy.offense) * statMull.offense * pasMull.offense;
                //命中
                statFinal.hit = (param.hit + statAddSub.hit + pasAddSub.hit + statEnemy.hit) * statMull.hit * pasMull.hit;
                //回避
                statFinal.avoidance = (param.avoidance + statAddSub.avoidance + pasAddSub.avoidance + statEnemy.avoidance) * statMull.avoidance * pasMull.avoidance;
                //防御
                statFinal.defense = (param.defense + statAddSub.defense + pasAddSub.defense + statEnemy.defense) * statMull.defense * pasMull.defense;

                // defMull applies only when it is non-zero, so its default of 0 leaves defense as
                // it is instead of zeroing it. defAddsub is added after the multiplication. For
                // example, defense 50 with defMull 2 and defAddsub 5 gives 105, and with defMull 0
                // it gives 55.
                if (defMull != 0)
                {
                    statFinal.defense *= defMull;
                }

                statFinal.defense += defAddsub;

                //速度
                statFinal.speed = (param.speed + statAddSub.speed + pasAddSub.speed + statEnemy.speed) * statMull.speed * pasMull.speed;
                //クリティカル
                statFinal.critical = (param.critical + statAddSub.critical + pasAddSub.critical + statEnemy.critical) * statMull.critical * pasMull.critical;
                // hit2 and offense2 follow the same sum-then-multiply rule, with no weapon term
                // and no extra defense-style adjustment.
                statFinal.hit2 = (param.hit2 + statAddSub.hit2 + pasAddSub.hit2 + statEnemy.hit2) * statMull.hit2 * pasMull.hit2;
                statFinal.offense2 = (param.offense2 + statAddSub.offense2 + pasAddSub.offense2 + statEnemy.offense2) * statMull.offense2 * pasMull.offense2;
            }

            /// <summary>
            /// 戦闘に使えるスキルを取得
            /// </summary>
            /// <param name="s"></param>
            /// <returns></returns>
            public List<SKILL> skill_get(SKILL_TURN s)
            {
                // Returns a new list of the skillEntry items whose turn equals s, in skillEntry
                // order. The SKILL objects are shared, so changing count on a returned skill
                // changes the unit's own entry. With no match, or an empty skillEntry, the result
                // is an empty list rather than null.
                List<SKILL> skill = new List<SKILL>();
                if (skillEntry.Count == 0)
                {
                    return skill;
                }

                foreach (SKILL ite in skillEntry)
                {
                    if (ite.turn == s)
                    {
                        skill.Add(ite);
                    }
                }

                return skill;
            }
        }
        #endregion
    }
}
