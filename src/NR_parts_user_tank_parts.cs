/*
 * Represents one owned tank part: initialize fills it from a received key/value dictionary, and
 * the read-only properties then answer questions about the part by combining that record with
 * master data looked up through Global.param.master. Each table column lives in a private *_code
 * field in transformed form (XOR with a constant, bitwise complement, both, or Base64 of UTF-8 for
 * strings) and is only read or written through a private m_* property that applies or undoes the
 * transform. Master-derived values come from one of two places: name, type, kind, skill ids, icon,
 * mt_price and table_type read master_data, while rarity, sale and gold prices, attack range and
 * stats read GetEnhanceMstData, which prefers the porting master record when a porting id is set.
 * getCombinationData writes the decoded columns back out as one comma-separated line.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;

///
/// user_tank_parts user_tank_parts テーブル
///
[System.Serializable]
public class NR_parts_user_tank_parts : NR_Base_parts, IItemPropertyUser
{
    /// マスター情報
    NR_parts_mst_tank_parts m_master_data = null;

    /// 移植メモリのマスター情報
    NR_parts_mst_tank_parts m_porting_master_data = null;

    string m_skill_id_1;
    string m_skill_id_2;
    string m_skill_id_3;
    string m_description;

    #region メモリ上で値を隠すための格納領域
    /// <summary>
    /// Each *_code field holds its column only in encoded form; always go through the matching m_*
    /// property below, because reading or assigning a *_code field directly yields or stores the
    /// transformed number, not the column value.
    /// </summary>
    long m_user_tank_parts_id_code;
    /// <summary>
    /// Code fields without an initializer start at 0, which does not decode to 0: until initialize
    /// runs, user_id reads -143730148 ^ 0 = -143730148, and user_tank_parts_id, enhance_num and
    /// skill_level are likewise nonzero.
    /// </summary>
    long m_user_id_code;
    long? m_user_tank_id_code;
    /// <summary>
    /// String columns are kept as Base64 text of their UTF-8 bytes; null means no value and is kept
    /// as null rather than encoded.
    /// </summary>
    string m_tank_parts_id_code;
    string m_porting_tank_parts_id_code;
    int m_enhance_num_code;
    int m_skill_level_code;
    /// <summary>
    /// Every preset initializer in this block decodes to 0; here the code equals the XOR key used
    /// by m_porting_count, so 1128192143 ^ 1128192143 = 0.
    /// </summary>
    int m_porting_count_code = 1128192143;
    int m_is_protect_code = -812660840;
    /// <summary>
    /// Decodes to 0 because the getter's key -822591895 is ~822591894, so ~(key ^ code) = ~(-1) =
    /// 0.
    /// </summary>
    int m_bullet_num_code = 822591894;
    /// <summary>
    /// -1 is ~0, so complement-only columns initialised to -1 read as 0.
    /// </summary>
    int m_bullet_num_max_code = -1;
    long m_fix_user_tank_base_id_code = -2043227963L;
    int m_fix_slot_num_code = 170460855;
    int m_add_hit_code = 163766217;
    int m_add_offense_code = -1;
    int m_add_avoidance_code = -1;
    int m_add_defense_code = -1;
    int m_add_speed_code = -1;
    /// <summary>
    /// Decodes to 0: the getter's key 997187411 is ~(-997187412), the XOR gives -1, and ~(-1) = 0.
    /// </summary>
    int m_add_sp_code = -997187412;
    int m_add_bonus_attr_val_1_code = 1928731925;
    int m_add_bonus_attr_val_2_code = -1;
    int m_add_bonus_type_val_code = -1;
    #endregion

    /// マスター情報の問い合わせ
    public NR_parts_mst_tank_parts master_data
    {
        // Looks the record up lazily and caches it in m_master_data, which GetEnhanceMstData also
        // fills and reads.
        get
        {
            // The lookup is repeated both when nothing is cached and when the cached record's
            // tank_parts_id is null or empty, so a record returned with an empty id is fetched
            // again on the next access.
            if (m_master_data == null)
                m_master_data = Global.param.master.GetMstTankPartsData(m_tank_parts_id, true);
            else if (string.IsNullOrEmpty(m_master_data.tank_parts_id))
                m_master_data = Global.param.master.GetMstTankPartsData(m_tank_parts_id, true);
            return m_master_data;
        }
    }

    /// <summary>
    /// Null when the part has no porting id; otherwise the porting master record, fetched once and
    /// cached until initialize clears the cache.
    /// </summary>
    public NR_parts_mst_tank_parts porting_master_data
    {
        get
        {
            if (string.IsNullOrEmpty(m_porting_tank_parts_id))
                return null;
            if (m_porting_master_data == null)
                m_porting_master_data = Global.param.master.GetMstTankPartsData(m_porting_tank_parts_id, true);
            return m_porting_master_data;
        }
    }

    /// <summary>
    /// Picks the master record that enhanced stats, rarity and prices come from: the porting record
    /// when m_porting_tank_parts_id is non-empty, else the part's own record, filling the same
    /// caches that master_data and porting_master_data use.
    /// </summary>
    public NR_parts_mst_tank_parts GetEnhanceMstData()
    {
        if (string.IsNullOrEmpty(m_porting_tank_parts_id))
        {
            // Unlike master_data, this branch reuses any cached record without checking whether
            // its tank_parts_id is empty.
            if (m_master_data == null)
                m_master_data = Global.param.master.GetMstTankPartsData(m_tank_parts_id, true);
            return m_master_data;
        }

        // An empty porting id never reaches this point, so the lookup key here is always
        // non-empty.
        if (m_porting_master_data == null)
            m_porting_master_data = Global.param.master.GetMstTankPartsData(m_porting_tank_parts_id, true);
        return m_porting_master_data;
    }

    /// <summary>
    /// マスターID 
    /// </summary>
    public String item_id { get { return master_data.tank_parts_id; } }

    /// <summary>
    /// 名称
    /// </summary>
    public String name { get { return master_data.name; } }

    /// <summary>
    /// タイプ
    /// 1:砲台
    /// 2:キャタピラ
    /// 3:タイヤ
    /// 4:ジェット
    /// 5:車体
    /// </summary>
    public Int32 type { get { return master_data.type; } }

    /// <summary>
    /// 種別
    /// 7:ジャミングポッド
    /// 8:ステルスモジュール
    /// 9:リモートボム
    /// </summary>
    public Int32 kind { get { return master_data.kind; } }

    /// <summary>
    /// レアリティ
    /// </summary>
    public Int32 rarity { get { return GetEnhanceMstData().rarity; } }

    /// <summary>
    /// 売却可否
    /// 0：売却可
    /// 1：売却不可
    /// </summary>
    public Int32 is_disposable { get { return master_data.is_disposable; } }

    /// <summary>
    /// 売却価格
    /// </summary>
    public Int32 sale_price { get { return GetEnhanceMstData().sale_price; } }
	
	/// <summary>
    /// 購入価格(ゴールド)
    /// </summary>
    public Int32 gold_price { get { return GetEnhanceMstData().price; } }

    /// <summary>
    /// 購入価格(オリハル)
    /// </summary>
    public Int32 mt_price { get { return master_data.mt_price; } }

    /// <summary>
    /// 攻撃対象 
    /// </summary>
    public int attack_target_type { get { return GetEnhanceMstData().attack_target_type; } }

    /// <summary>
    /// 攻撃射程（最小） 
    /// </summary>
    public int attack_count_min { get { return GetEnhanceMstData().attack_count_min; } }
    /// <summary>
    /// 攻撃射程（最大） 
    /// </summary>
    public int attack_count_max { get { return GetEnhanceMstData().attack_count_max; } }

    /// <summary>
    /// 同時使用制限数 
    /// </summary>
    public int bullet_num_max_limit { get { return GetEnhanceMstData().bullet_num_max_limit; } }

    /// <summary>
    /// SP
    /// </summary>
    public Int32 sp { get { return MLCalculateUtil.GetEnhanceParam(GetEnhanceMstData().sp, m_enhance_num); } }

    /// <summary>
    /// 命中
    /// </summary>
    public Int32 hit { get { return MLCalculateUtil.GetEnhanceParam(GetEnhanceMstData().hit, m_enhance_num); } }

    /// <summary>
    /// 攻撃力
    /// </summary>
    public Int32 offense { get { return MLCalculateUtil.GetEnhanceParam(GetEnhanceMstData().offense, m_enhance_num); } }

    /// <summary>
    /// 回避
    /// </summary>
    public Int32 avoidance { get { return MLCalculateUtil.GetEnhanceParam(GetEnhanceMstData().avoidance, m_enhance_num); } }

    /// <summary>
    /// 防御
    /// </summary>
    public Int32 defense { get { return MLCalculateUtil.GetEnhanceParam(GetEnhanceMstData().defense, m_enhance_num); } }

    /// <summary>
    /// 速度
    /// </summary>
    public Int32 speed { get { return MLCalculateUtil.GetEnhanceParam(GetEnhanceMstData().speed, m_enhance_num); } }

    /// <summary>
    /// クリティカル
    /// </summary>
    public Int32 critical { get { return MLCalculateUtil.GetEnhanceParam(GetEnhanceMstData().critical, m_enhance_num); } }

    /// <summary>
    /// 索敵
    /// </summary>
    public Int32 perception { get { return MLCalculateUtil.GetEnhanceParam(GetEnhanceMstData().perception, m_enhance_num); } }

    /// <summary>
    /// 戦闘
    /// </summary>
    public Int32 combat { get { return MLCalculateUtil.GetEnhanceParam(GetEnhanceMstData().combat, m_enhance_num); } }

    /// <summary>
    /// 作戦
    /// </summary>
    public Int32 operation { get { return MLCalculateUtil.GetEnhanceParam(GetEnhanceMstData().operation, m_enhance_num); } }

    /// <summary>
    /// 幸運 
    /// </summary>
    public Int32 lucky { get { return MLCalculateUtil.GetEnhanceParam(GetEnhanceMstData().lucky, m_enhance_num); } }
	
	/// <summary>
    /// ボーナス属性1 
    /// </summary>
    public int bonus_attr_1 { get { return GetEnhanceMstData().bonus_attr_1; } }
	
	/// <summary>
    /// ボーナス属性値1
    /// </summary>
    public Int32 bonus_attr_val_1 { get { return MLCalculateUtil.GetEnhanceParam(GetEnhanceMstData().bonus_attr_val_1, m_enhance_num); } }

    /// <summary>
    /// ボーナス属性2
    /// </summary>
    public int bonus_attr_2 { get { return GetEnhanceMstData().bonus_attr_2; } }
	
	/// <summary>
    /// ボーナス属性値2
    /// </summary>
    public Int32 bonus_attr_val_2 { get { return MLCalculateUtil.GetEnhanceParam(GetEnhanceMstData().bonus_attr_val_2, m_enhance_num); } }
	
	
    /// <summary>
    /// 種別属性
    /// </summary>
    public Int32 bonus_type { get { return GetEnhanceMstData().bonus_type; } }

    /// <summary>
    /// 種別属性値
    /// </summary>
    public Int32 bonus_type_val { get { return MLCalculateUtil.GetEnhanceParam(GetEnhanceMstData().bonus_type_val, m_enhance_num); } }
	
	/// <summary>
    /// 物理属性値
    /// </summary>
    [Obsolete("使用しません。ボーナス属性の値を使って下さい")]
    public Int32 attr_normal { get { return MLCalculateUtil.GetEnhanceParam(GetEnhanceMstData().attr_normal, m_enhance_num); } }

    /// <summary>
    /// 炎属性値
    /// </summary>
    [Obsolete("使用しません。ボーナス属性の値を使って下さい")]
    public Int32 attr_fire { get { return MLCalculateUtil.GetEnhanceParam(GetEnhanceMstData().attr_fire, m_enhance_num); } }

    /// <summary>
    /// 冷属性値
    /// </summary>
    [Obsolete("使用しません。ボーナス属性の値を使って下さい")]
    public Int32 attr_cold { get { return MLCalculateUtil.GetEnhanceParam(GetEnhanceMstData().attr_cold, m_enhance_num); } }

    /// <summary>
    /// 電気属性値
    /// </summary>
    [Obsolete("使用しません。ボーナス属性の値を使って下さい")]
    public Int32 attr_electric { get { return MLCalculateUtil.GetEnhanceParam(GetEnhanceMstData().attr_electric, m_enhance_num); } }

    /// <summary>
    /// レーザー属性値
    /// </summary>
    [Obsolete("使用しません。ボーナス属性の値を使って下さい")]
    public Int32 attr_lazer { get { return MLCalculateUtil.GetEnhanceParam(GetEnhanceMstData().attr_lazer, m_enhance_num); } }

    /// <summary>
    /// 音波属性値
    /// </summary>
    [Obsolete("使用しません。ボーナス属性の値を使って下さい")]
    public Int32 attr_sonic { get { return MLCalculateUtil.GetEnhanceParam(GetEnhanceMstData().attr_sonic, m_enhance_num); } }

    /// <summary>
    /// 空気属性値
    /// </summary>
    [Obsolete("使用しません。ボーナス属性の値を使って下さい")]
    public Int32 attr_air { get { return MLCalculateUtil.GetEnhanceParam(GetEnhanceMstData().attr_air, m_enhance_num); } }

    /// <summary>
    /// 酸属性値
    /// </summary>
    [Obsolete("使用しません。ボーナス属性の値を使って下さい")]
    public Int32 attr_water { get { return MLCalculateUtil.GetEnhanceParam(GetEnhanceMstData().attr_water, m_enhance_num); } }

    /// <summary>
    /// 異常毒値
    /// </summary>
    public Int32 abnr_poison { get { return GetEnhanceMstData().abnr_poison; } }

    /// <summary>
    /// 異常酸値 
    /// </summary>
    public Int32 abnr_acid { get { return GetEnhanceMstData().abnr_acid; } }

    /// <summary>
    /// 異常麻痺値
    /// </summary>
    public Int32 abnr_paralysis { get { return GetEnhanceMstData().abnr_paralysis; } }

    /// <summary>
    /// 異常睡眠値
    /// </summary>
    public Int32 abnr_sleep { get { return GetEnhanceMstData().abnr_sleep; } }

    /// <summary>
    /// 異常混乱値
    /// </summary>
    public Int32 abnr_chaos { get { return GetEnhanceMstData().abnr_chaos; } }

    /// <summary>
    /// 異常炎上値
    /// </summary>
    public Int32 abnr_flame { get { return GetEnhanceMstData().abnr_flame; } }

    /// <summary>
    /// 異常虚弱値
    /// </summary>
    public Int32 abnr_freeze { get { return GetEnhanceMstData().abnr_freeze; } }

    /// <summary>
    /// 異常幻惑値
    /// </summary>
    public Int32 abnr_exclude { get { return GetEnhanceMstData().abnr_exclude; } }

    /// <summary>
    /// 異常ガス値
    /// </summary>
    public Int32 abnr_gas { get { return GetEnhanceMstData().abnr_gas; } }

    /// <summary>
    /// スキルID1
    /// </summary>
    public String skill_id_1 { get { return master_data.skill_id_1; } }

    /// <summary>
    /// スキルID2
    /// </summary>
    public String skill_id_2 { get { return master_data.skill_id_2; } }

    /// <summary>
    /// スキルID3
    /// </summary>
    public String skill_id_3 { get { return master_data.skill_id_3; } }

    /// <summary>
    /// 説明
    /// </summary>
    public String description { get { return master_data.description; } }

    /// <summary>
    /// アイテム共通プロパティ取得
    /// </summary>
    public IItemPropertyMaster property_master
    {
        // Returns the part's own master record, not the porting one, even when a porting id is
        // set.
        get { return master_data; }
    }

    /// <summary>
    /// パーツは必ず1つずつしか所持できない
    /// </summary>
    public int num
    {
        get
        {
            // Constant 1: each user tank part record stands for exactly one item.
            return 1;
        }
    }

    /// <summary>
    /// ユーザーアイテムIDを取得する
    /// </summary>
    public long user_item_id
    {
        get
        {
            // The generic user item id is the user_tank_parts_id column.
            return user_tank_parts_id;
        }
    }

    /// <summary>
    /// テーブル種別：1:user 2:ballast 3:panel
    /// </summary>
    public int table_type 
    {
        get
        {
            // Read from the own master record, so porting does not change the table type.
            return master_data.table_type;
        }
    }

    public String icon
    {
        get
        {
            // Comes from the own master record, so a ported part keeps its own icon while its
            // stats come from the porting record.
            return master_data.icon;
        }
    }

    #region NR_parts_mst_tank_partsで上書きする追加ボーナス値
    /// <summary>
    /// ボーナス物理属性値
    /// </summary>
    public Int32 bonus_attr_normal { get { return MLCalculateUtil.GetEnhanceParam(GetEnhanceMstData().bonus_attr_normal, m_enhance_num); } }

    /// <summary>
    /// ボーナス炎属性値
    /// </summary>
    public Int32 bonus_attr_fire { get { return MLCalculateUtil.GetEnhanceParam(GetEnhanceMstData().bonus_attr_fire, m_enhance_num); } }

    /// <summary>
    /// ボーナス冷属性値
    /// </summary>
    public Int32 bonus_attr_cold { get { return MLCalculateUtil.GetEnhanceParam(GetEnhanceMstData().bonus_attr_cold, m_enhance_num); } }

    /// <summary>
    /// ボーナス電気属性値
    /// </summary>
    public Int32 bonus_attr_electric { get { return MLCalculateUtil.GetEnhanceParam(GetEnhanceMstData().bonus_attr_electric, m_enhance_num); } }

    /// <summary>
    /// ボーナスレーザー属性値
    /// </summary>
    public Int32 bonus_attr_lazer { get { return MLCalculateUtil.GetEnhanceParam(GetEnhanceMstData().bonus_attr_lazer, m_enhance_num); } }

    /// <summary>
    /// ボーナス音波属性値
    /// </summary>
    public Int32 bonus_attr_sonic { get { return MLCalculateUtil.GetEnhanceParam(GetEnhanceMstData().bonus_attr_sonic, m_enhance_num); } }

    /// <summary>
    /// ボーナス空気属性値
    /// </summary>
    public Int32 bonus_attr_air { get { return MLCalculateUtil.GetEnhanceParam(GetEnhanceMstData().bonus_attr_air, m_enhance_num); } }

    /// <summary>
    /// ボーナス酸属性値
    /// </summary>
    public Int32 bonus_attr_water { get { return MLCalculateUtil.GetEnhanceParam(GetEnhanceMstData().bonus_attr_water, m_enhance_num); } }
    #endregion

    #region テーブル項目
    /// <summary>
    /// Stored as K ^ ~value and read as ~(K ^ code); XOR and complement each undo themselves, so
    /// any long round-trips, e.g. value 5 is stored as 462202971 ^ -6 and reads back as ~(~5) = 5.
    /// </summary>
    long m_user_tank_parts_id
    {
        get { return ~(462202971L ^ m_user_tank_parts_id_code); }
        set { m_user_tank_parts_id_code = 462202971L ^ ~value; }
    }
    public long user_tank_parts_id { get { return m_user_tank_parts_id; } }

    /// <summary>
    /// Plain XOR with a constant; applying the same XOR twice returns the original value.
    /// </summary>
    long m_user_id
    {
        get { return -143730148L ^ m_user_id_code; }
        set { m_user_id_code = -143730148L ^ value; }
    }
    public long user_id { get { return m_user_id; } }

    /// <summary>
    /// Only a present value is XORed and null stays null, so whether user_tank_id has a value
    /// survives the round trip.
    /// </summary>
    long? m_user_tank_id
    {
        get { return m_user_tank_id_code.HasValue ? (long?)(-1734542131L ^ m_user_tank_id_code.Value) : null; }
        set { m_user_tank_id_code = value.HasValue ? (long?)(-1734542131L ^ value.Value) : null; }
    }
    public long? user_tank_id { get { return m_user_tank_id; } }

    /// <summary>
    /// Round trip example: "ab" is stored as "YWI=" and decoded back to "ab";
    /// Convert.FromBase64String throws FormatException on non-Base64 text, so the code field must
    /// only be written through this setter.
    /// </summary>
    string m_tank_parts_id
    {
        get { return m_tank_parts_id_code != null ? Encoding.UTF8.GetString(Convert.FromBase64String(m_tank_parts_id_code)) : null; }
        set { m_tank_parts_id_code = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null; }
    }
    public string tank_parts_id { get { return m_tank_parts_id; } }

    /// <summary>
    /// Every read decodes afresh, so each access builds a new string; master lookups compare
    /// against this decoded id.
    /// </summary>
    string m_porting_tank_parts_id
    {
        get { return m_porting_tank_parts_id_code != null ? Encoding.UTF8.GetString(Convert.FromBase64String(m_porting_tank_parts_id_code)) : null; }
        set { m_porting_tank_parts_id_code = value != null ? Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) : null; }
    }
    public string porting_tank_parts_id { get { return m_porting_tank_parts_id; } }

    /// <summary>
    /// XOR key matches the initial code, so porting_count is 0 before initialize.
    /// </summary>
    int m_porting_count
    {
        get { return 1128192143 ^ m_porting_count_code; }
        set { m_porting_count_code = 1128192143 ^ value; }
    }
    public int porting_count { get { return m_porting_count; } }

    /// <summary>
    /// Every enhanced stat getter passes this value to MLCalculateUtil.GetEnhanceParam, so each
    /// stat access decodes it again.
    /// </summary>
    int m_enhance_num
    {
        get { return -916845005 ^ m_enhance_num_code; }
        set { m_enhance_num_code = -916845005 ^ value; }
    }
    public int enhance_num { get { return m_enhance_num; } }

    /// <summary>
    /// Same complement-then-XOR scheme as m_user_tank_parts_id, with an int key.
    /// </summary>
    int m_skill_level
    {
        get { return ~(842301436 ^ m_skill_level_code); }
        set { m_skill_level_code = 842301436 ^ ~value; }
    }
    public int skill_level { get { return m_skill_level; } }

    /// <summary>
    /// XOR key equals the initial code, so is_protect reads 0 until initialize sets it.
    /// </summary>
    int m_is_protect
    {
        get { return -812660840 ^ m_is_protect_code; }
        set { m_is_protect_code = -812660840 ^ value; }
    }
    public int is_protect { get { return m_is_protect; } }

    /// <summary>
    /// The key is the complement of the initial code, which is what makes the unset value 0.
    /// </summary>
    int m_bullet_num
    {
        get { return ~(-822591895 ^ m_bullet_num_code); }
        set { m_bullet_num_code = -822591895 ^ ~value; }
    }
    public int bullet_num { get { return m_bullet_num; } }

    /// <summary>
    /// Complement only: value 3 is stored as -4, and the initial -1 reads as 0.
    /// </summary>
    int m_bullet_num_max
    {
        get { return ~m_bullet_num_max_code; }
        set { m_bullet_num_max_code = ~value; }
    }
    public int bullet_num_max { get { return m_bullet_num_max; } }

    /// <summary>
    /// XOR with a long key equal to the initial code, giving 0 before initialize.
    /// </summary>
    long m_fix_user_tank_base_id
    {
        get { return -2043227963L ^ m_fix_user_tank_base_id_code; }
        set { m_fix_user_tank_base_id_code = -2043227963L ^ value; }
    }
    public long fix_user_tank_base_id { get { return m_fix_user_tank_base_id; } }

    /// <summary>
    /// Key -170460856 is ~170460855, so the initial code decodes to ~(-1) = 0.
    /// </summary>
    int m_fix_slot_num
    {
        get { return ~(-170460856 ^ m_fix_slot_num_code); }
        set { m_fix_slot_num_code = -170460856 ^ ~value; }
    }
    public int fix_slot_num { get { return m_fix_slot_num; } }

    /// <summary>
    /// XOR key equals the initial code, so add_hit starts at 0.
    /// </summary>
    int m_add_hit
    {
        get { return 163766217 ^ m_add_hit_code; }
        set { m_add_hit_code = 163766217 ^ value; }
    }
    public int add_hit { get { return m_add_hit; } }

    /// <summary>
    /// Complement only, like add_avoidance, add_defense, add_speed, add_bonus_attr_val_2 and
    /// add_bonus_type_val; all start at code -1 and read 0.
    /// </summary>
    int m_add_offense
    {
        get { return ~m_add_offense_code; }
        set { m_add_offense_code = ~value; }
    }
    public int add_offense { get { return m_add_offense; } }

    int m_add_avoidance
    {
        get { return ~m_add_avoidance_code; }
        set { m_add_avoidance_code = ~value; }
    }
    public int add_avoidance { get { return m_add_avoidance; } }

    int m_add_defense
    {
        get { return ~m_add_defense_code; }
        set { m_add_defense_code = ~value; }
    }
    public int add_defense { get { return m_add_defense; } }

    int m_add_speed
    {
        get { return ~m_add_speed_code; }
        set { m_add_speed_code = ~value; }
    }
    public int add_speed { get { return m_add_speed; } }

    /// <summary>
    /// Complement-then-XOR, the same shape as m_skill_level and m_bullet_num.
    /// </summary>
    int m_add_sp
    {
        get { return ~(997187411 ^ m_add_sp_code); }
        set { m_add_sp_code = 997187411 ^ ~value; }
    }
    public int add_sp { get { return m_add_sp; } }

    /// <summary>
    /// XOR key equals the initial code, so add_bonus_attr_val_1 reads 0 until set.
    /// </summary>
    int m_add_bonus_attr_val_1
    {
        get { return 1928731925 ^ m_add_bonus_attr_val_1_code; }
        set { m_add_bonus_attr_val_1_code = 1928731925 ^ value; }
    }
    public int add_bonus_attr_val_1 { get { return m_add_bonus_attr_val_1; } }

    int m_add_bonus_attr_val_2
    {
        get { return ~m_add_bonus_attr_val_2_code; }
        set { m_add_bonus_attr_val_2_code = ~value; }
    }
    public int add_bonus_attr_val_2 { get { return m_add_bonus_attr_val_2; } }

    int m_add_bonus_type_val
    {
        get { return ~m_add_bonus_type_val_code; }
        set { m_add_bonus_type_val_code = ~value; }
    }
    public int add_bonus_type_val { get { return m_add_bonus_type_val; } }
    #endregion

    /// <summary>
    /// 受信データから各項目を設定する
    /// </summary>
    public override bool initialize(Dictionary<object, object> i_Data)
    {
        // A null dictionary fails before any column is touched.
        if (i_Data == null)
            return false;

        // Each column follows one pattern: seed a local with the current decoded value, let _parse
        // update it by ref from the named key, and store it back through the encoding setter only
        // on success. A false result returns at once, so columns parsed earlier keep their new
        // values while later ones keep their old ones.
        long user_tank_parts_id_value = m_user_tank_parts_id;
        if (!_parse(ref user_tank_parts_id_value, i_Data, "user_tank_parts_id"))
            return false;
        m_user_tank_parts_id = user_tank_parts_id_value;

        long user_id_value = m_user_id;
        if (!_parse(ref user_id_value, i_Data, "user_id"))
            return false;
        m_user_id = user_id_value;

        long? user_tank_id_value = m_user_tank_id;
        if (!_parse(ref user_tank_id_value, i_Data, "user_tank_id"))
            return false;
        m_user_tank_id = user_tank_id_value;

        // tank_parts_id passes true as an extra _parse argument and porting_tank_parts_id passes
        // false; the numeric columns use the overload without it.
        string tank_parts_id_value = m_tank_parts_id;
        if (!_parse(ref tank_parts_id_value, i_Data, "tank_parts_id", true))
            return false;
        m_tank_parts_id = tank_parts_id_value;

        string porting_tank_parts_id_value = m_porting_tank_parts_id;
        if (!_parse(ref porting_tank_parts_id_value, i_Data, "porting_tank_parts_id", false))
            return false;
        // A cached m_porting_master_data is cleared when this id is set.
        m_porting_tank_parts_id = porting_tank_parts_id_value;
        // Without this reset, GetEnhanceMstData and porting_master_data would keep returning the
        // record for the previous porting id.
        m_porting_master_data = null;

        int porting_count_value = m_porting_count;
        if (!_parse(ref porting_count_value, i_Data, "porting_count"))
            return false;
        m_porting_count = porting_count_value;

        // enhance_num feeds every GetEnhanceParam call, so a new value changes sp, hit, offense
        // and the other enhanced stats together.
        int enhance_num_value = m_enhance_num;
        if (!_parse(ref enhance_num_value, i_Data, "enhance_num"))
            return false;
        m_enhance_num = enhance_num_value;

        int skill_level_value = m_skill_level;
        if (!_parse(ref skill_level_value, i_Data, "skill_level"))
            return false;
        m_skill_level = skill_level_value;

        int is_protect_value = m_is_protect;
        if (!_parse(ref is_protect_value, i_Data, "is_protect"))
            return false;
        m_is_protect = is_protect_value;

        int bullet_num_value = m_bullet_num;
        if (!_parse(ref bullet_num_value, i_Data, "bullet_num"))
            return false;
        m_bullet_num = bullet_num_value;

        int bullet_num_max_value = m_bullet_num_max;
        if (!_parse(ref bullet_num_max_value, i_Data, "bullet_num_max"))
            return false;
        m_bullet_num_max = bullet_num_max_value;

        // A long column, unlike the other fix_ and add_ columns, which are int.
        long fix_user_tank_base_id_value = m_fix_user_tank_base_id;
        if (!_parse(ref fix_user_tank_base_id_value, i_Data, "fix_user_tank_base_id"))
            return false;
        m_fix_user_tank_base_id = fix_user_tank_base_id_value;

        int fix_slot_num_value = m_fix_slot_num;
        if (!_parse(ref fix_slot_num_value, i_Data, "fix_slot_num"))
            return false;
        m_fix_slot_num = fix_slot_num_value;

        int add_hit_value = m_add_hit;
        if (!_parse(ref add_hit_value, i_Data, "add_hit"))
            return false;
        m_add_hit = add_hit_value;

        int add_offense_value = m_add_offense;
        if (!_parse(ref add_offense_value, i_Data, "add_offense"))
            return false;
        m_add_offense = add_offense_value;

        int add_avoidance_value = m_add_avoidance;
        if (!_parse(ref add_avoidance_value, i_Data, "add_avoidance"))
            return false;
        m_add_avoidance = add_avoidance_value;

        int add_defense_value = m_add_defense;
        if (!_parse(ref add_defense_value, i_Data, "add_defense"))
            return false;
        m_add_defense = add_defense_value;

        int add_speed_value = m_add_speed;
        if (!_parse(ref add_speed_value, i_Data, "add_speed"))
            return false;
        m_add_speed = add_speed_value;

        int add_sp_value = m_add_sp;
        if (!_parse(ref add_sp_value, i_Data, "add_sp"))
            return false;
        m_add_sp = add_sp_value;

        int add_bonus_attr_val_1_value = m_add_bonus_attr_val_1;
        if (!_parse(ref add_bonus_attr_val_1_value, i_Data, "add_bonus_attr_val_1"))
            return false;
        m_add_bonus_attr_val_1 = add_bonus_attr_val_1_value;

        int add_bonus_attr_val_2_value = m_add_bonus_attr_val_2;
        if (!_parse(ref add_bonus_attr_val_2_value, i_Data, "add_bonus_attr_val_2"))
            return false;
        m_add_bonus_attr_val_2 = add_bonus_attr_val_2_value;

        int add_bonus_type_val_value = m_add_bonus_type_val;
        if (!_parse(ref add_bonus_type_val_value, i_Data, "add_bonus_type_val"))
            return false;
        m_add_bonus_type_val = add_bonus_type_val_value;

        // True only when the dictionary was non-null and all 22 columns parsed.
        return true;
    }

    /// <summary>
    /// 全項目をカンマ区切りで連結した文字列を取得する
    /// </summary>
    public string getCombinationData()
    {
        // Joins the 22 decoded columns in the same order initialize reads them, separated by
        // commas and ended by a semicolon.
        StringBuilder builder = new StringBuilder();
        // string.Concat writes null entries as empty text, so a part with no user_tank_id and no
        // porting id produces adjacent commas, e.g. "7,3,,P1,,0,..." with the Base64 codes never
        // appearing in the output.
        return builder.Append(string.Concat(new object[] {
            m_user_tank_parts_id, ",",
            m_user_id, ",",
            m_user_tank_id, ",",
            m_tank_parts_id, ",",
            m_porting_tank_parts_id, ",",
            m_porting_count, ",",
            m_enhance_num, ",",
            m_skill_level, ",",
            m_is_protect, ",",
            m_bullet_num, ",",
            m_bullet_num_max, ",",
            m_fix_user_tank_base_id, ",",
            m_fix_slot_num, ",",
            m_add_hit, ",",
            m_add_offense, ",",
            m_add_avoidance, ",",
            m_add_defense, ",",
            m_add_speed, ",",
            m_add_sp, ",",
            m_add_bonus_attr_val_1, ",",
            m_add_bonus_attr_val_2, ",",
            m_add_bonus_type_val, ";"
        })).ToString();
    }
}
