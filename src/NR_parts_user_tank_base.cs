/*
 * Holds one user tank base row of fourteen columns, each stored complemented, XORed, both, or as
 * Base64 UTF-8, with user_tank_id kept nullable. initialize parses the columns from a dictionary
 * in a fixed order and stops at the first failure. master_data loads the master tank base for
 * tank_base_id on first use and caches it. The IItem members then combine master values with the
 * row: the combat stats are passed through MLCalculateUtil.GetEnhanceParam together with
 * enhance_num, and most other members are read from the master unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// Tank base(ユーザー)のパーツ
/// </summary>
[System.Serializable]
public class NR_parts_user_tank_base : NR_Base_parts
	, IItemPropertyUser
{

	/// <summary>
	/// Tank base(ユーザー)ID(t_user_tank_base.user_tank_base_id)
	/// </summary>
	long m_user_tank_base_id { get { return secure_user_tank_base_id; } set { secure_user_tank_base_id = value; } }
	/// <summary>
	/// Stored as the bitwise complement, and since ~~v == v the getter returns the original.
	/// </summary>
	long secure_user_tank_base_id
	{
		get
		{
			return ~enc_user_tank_base_id;
		}
		set
		{
			enc_user_tank_base_id = ~value;
		}
	}
	long enc_user_tank_base_id;

	public long user_tank_base_id
	{
		get { return m_user_tank_base_id; }
	}

	/// <summary>
	/// ユーザーID(t_user_tank_base.user_id)
	/// </summary>
	long m_user_id { get { return secure_user_id; } set { secure_user_id = value; } }
	/// <summary>
	/// Same complement-only encoding as user_tank_base_id.
	/// </summary>
	long secure_user_id
	{
		get
		{
			return ~enc_user_id;
		}
		set
		{
			enc_user_id = ~value;
		}
	}
	long enc_user_id;

	public long user_id
	{
		get { return m_user_id; }
	}


	/// <summary>
	/// 被召喚ID(t_user_tank_base.user_tank_id)
	/// </summary>
	long? m_user_tank_id { get { return secure_user_tank_id; } set { secure_user_tank_id = value; } }
	/// <summary>
	/// A nullable id: null stays null, and any other value is stored complemented using the lifted
	/// ~ operator on long?.
	/// </summary>
	long? secure_user_tank_id
	{
		get
		{
			long? r = this.enc_user_tank_id;
			// An absent value returns null before any complement is taken.
			if (!r.HasValue) return null;
			return r != null ? (long?)~r : null;
		}
		set
		{
			// null is written as null, so the HasValue check on read can tell it apart from a
			// stored id.
			enc_user_tank_id = value != null ? (long?)~value : null;
		}
	}
	long? enc_user_tank_id;

	public long? user_tank_id
	{
		get { return m_user_tank_id; }
	}

	/// <summary>
	/// マスタ：Tank baseID(m_tank_base.tank_base_id)
	/// </summary>
	string m_tank_base_id { get { return secure_tank_base_id; } set { secure_tank_base_id = value; } }
	/// <summary>
	/// Base64 of UTF-8 with null passthrough, the same as the other string columns.
	/// </summary>
	string secure_tank_base_id
	{
		get
		{
			return enc_tank_base_id != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(enc_tank_base_id)) : null;
		}
		set
		{
			enc_tank_base_id = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;
		}
	}
	string enc_tank_base_id;

	public string tank_base_id
	{
		get { return m_tank_base_id; }
	}

	/// <summary>
	/// エンハンス数(t_user_tank_base.enhance_num)
	/// </summary>
	int m_enhance_num { get { return secure_enhance_num; } set { secure_enhance_num = value; } }
	/// <summary>
	/// XOR plus complement, which cancel on read. The decoded value is the second input to every
	/// GetEnhanceParam stat below.
	/// </summary>
	int secure_enhance_num
	{
		get
		{
			return ~(-562285413 ^ enc_enhance_num);
		}
		set
		{
			enc_enhance_num = -562285413 ^ ~value;
		}
	}
	int enc_enhance_num;

	public int enhance_num
	{
		get { return m_enhance_num; }
	}

	/// <summary>
	/// スキルレベル(t_user_tank_base.skill_level)
	/// </summary>
	int m_skill_level { get { return secure_skill_level; } set { secure_skill_level = value; } }
	/// <summary>
	/// XOR only, so one XOR with the constant decodes it.
	/// </summary>
	int secure_skill_level
	{
		get
		{
			return -952847799 ^ enc_skill_level;
		}
		set
		{
			enc_skill_level = -952847799 ^ value;
		}
	}
	int enc_skill_level;

	public int skill_level
	{
		get { return m_skill_level; }
	}

	/// <summary>
	/// 保護フラグ(t_user_tank_base.is_protect)
	/// </summary>
	int m_is_protect { get { return secure_is_protect; } set { secure_is_protect = value; } }
	/// <summary>
	/// The stored value starts equal to the key, so is_protect reads 0 until initialize sets it.
	/// </summary>
	int secure_is_protect
	{
		get
		{
			return 1643877426 ^ enc_is_protect;
		}
		set
		{
			enc_is_protect = 1643877426 ^ value;
		}
	}
	int enc_is_protect = 1643877426;

	public int is_protect
	{
		get { return m_is_protect; }
	}

	/// <summary>
	/// 固定ID(t_user_tank_base.fix_user_tank_base_id)
	/// </summary>
	long m_fix_user_tank_base_id { get { return secure_fix_user_tank_base_id; } set { secure_fix_user_tank_base_id = value; } }
	/// <summary>
	/// XOR only; the initializer makes the default decode to 0.
	/// </summary>
	long secure_fix_user_tank_base_id
	{
		get
		{
			return -424628145L ^ enc_fix_user_tank_base_id;
		}
		set
		{
			enc_fix_user_tank_base_id = -424628145L ^ value;
		}
	}
	long enc_fix_user_tank_base_id = -424628145L;

	public long fix_user_tank_base_id
	{
		get { return m_fix_user_tank_base_id; }
	}

	/// <summary>
	/// 追加ステータス(t_user_tank_base.add_hit)
	/// </summary>
	int m_add_hit { get { return secure_add_hit; } set { secure_add_hit = value; } }
	/// <summary>
	/// Complement-only with enc = -1, so the default is ~(-1) = 0. add_offense, add_avoidance,
	/// add_defense and add_speed below use the same scheme.
	/// </summary>
	int secure_add_hit
	{
		get
		{
			return ~enc_add_hit;
		}
		set
		{
			enc_add_hit = ~value;
		}
	}
	int enc_add_hit = -1;

	public int add_hit
	{
		get { return m_add_hit; }
	}

	/// <summary>
	/// 追加ステータス(t_user_tank_base.add_offense)
	/// </summary>
	int m_add_offense { get { return secure_add_offense; } set { secure_add_offense = value; } }
	int secure_add_offense
	{
		get
		{
			return ~enc_add_offense;
		}
		set
		{
			enc_add_offense = ~value;
		}
	}
	int enc_add_offense = -1;

	public int add_offense
	{
		get { return m_add_offense; }
	}

	/// <summary>
	/// 追加ステータス(t_user_tank_base.add_avoidance)
	/// </summary>
	int m_add_avoidance { get { return secure_add_avoidance; } set { secure_add_avoidance = value; } }
	int secure_add_avoidance
	{
		get
		{
			return ~enc_add_avoidance;
		}
		set
		{
			enc_add_avoidance = ~value;
		}
	}
	int enc_add_avoidance = -1;

	public int add_avoidance
	{
		get { return m_add_avoidance; }
	}

	/// <summary>
	/// 追加ステータス(t_user_tank_base.add_defense)
	/// </summary>
	int m_add_defense { get { return secure_add_defense; } set { secure_add_defense = value; } }
	int secure_add_defense
	{
		get
		{
			return ~enc_add_defense;
		}
		set
		{
			enc_add_defense = ~value;
		}
	}
	int enc_add_defense = -1;

	public int add_defense
	{
		get { return m_add_defense; }
	}

	/// <summary>
	/// 追加ステータス(t_user_tank_base.add_speed)
	/// </summary>
	int m_add_speed { get { return secure_add_speed; } set { secure_add_speed = value; } }
	int secure_add_speed
	{
		get
		{
			return ~enc_add_speed;
		}
		set
		{
			enc_add_speed = ~value;
		}
	}
	int enc_add_speed = -1;

	public int add_speed
	{
		get { return m_add_speed; }
	}

	/// <summary>
	/// 追加ステータス(t_user_tank_base.add_sp)
	/// </summary>
	int m_add_sp { get { return secure_add_sp; } set { secure_add_sp = value; } }
	/// <summary>
	/// add_sp uses XOR instead of complement, and starting enc at the key still gives a default of
	/// 0.
	/// </summary>
	int secure_add_sp
	{
		get
		{
			return 1262660254 ^ enc_add_sp;
		}
		set
		{
			enc_add_sp = 1262660254 ^ value;
		}
	}
	int enc_add_sp = 1262660254;

	public int add_sp
	{
		get { return m_add_sp; }
	}

	/// <summary>
	/// データセット
	/// </summary>
	/// <param name="i_data"></param>
	/// <returns></returns>
	public override bool initialize(Dictionary<object, object> i_Data)
	{
		// A null dictionary fails before any column changes.
		if (i_Data == null)
		{
			return false;
		}

		// Tank base(ユーザー)ID
		long user_tank_base_id_tmp = secure_user_tank_base_id;
		// The temp is seeded with the current decoded value and passed by ref. On false the method
		// returns at once, leaving earlier columns updated and later ones untouched.
		if (!_parse(ref user_tank_base_id_tmp, i_Data, "user_tank_base_id"))
		{
			return false;
		}
		secure_user_tank_base_id = user_tank_base_id_tmp;
		// ユーザーID
		long user_id_tmp = secure_user_id;
		if (!_parse(ref user_id_tmp, i_Data, "user_id"))
		{
			return false;
		}
		secure_user_id = user_id_tmp;
		// 被召喚ID
		long? user_tank_id_tmp = secure_user_tank_id;
		// This goes through a long? overload of _parse, so the temp and the stored column stay
		// nullable.
		if (!_parse(ref user_tank_id_tmp, i_Data, "user_tank_id"))
		{
			return false;
		}
		secure_user_tank_id = user_tank_id_tmp;
		// マスタ：Tank baseID
		string tank_base_id_tmp = secure_tank_base_id;
		// Parsed without the extra false argument used for some string columns in other parts.
		if (!_parse(ref tank_base_id_tmp, i_Data, "tank_base_id"))
		{
			return false;
		}
		secure_tank_base_id = tank_base_id_tmp;
		// エンハンス数
		int enhance_num_tmp = secure_enhance_num;
		if (!_parse(ref enhance_num_tmp, i_Data, "enhance_num"))
		{
			return false;
		}
		secure_enhance_num = enhance_num_tmp;
		// スキルレベル
		int skill_level_tmp = secure_skill_level;
		if (!_parse(ref skill_level_tmp, i_Data, "skill_level"))
		{
			return false;
		}
		secure_skill_level = skill_level_tmp;
		// 保護フラグ
		int is_protect_tmp = secure_is_protect;
		if (!_parse(ref is_protect_tmp, i_Data, "is_protect"))
		{
			return false;
		}
		secure_is_protect = is_protect_tmp;
		// 固定ID
		long fix_user_tank_base_id_tmp = secure_fix_user_tank_base_id;
		if (!_parse(ref fix_user_tank_base_id_tmp, i_Data, "fix_user_tank_base_id"))
		{
			return false;
		}
		secure_fix_user_tank_base_id = fix_user_tank_base_id_tmp;
		// 追加ステータス
		int add_hit_tmp = secure_add_hit;
		if (!_parse(ref add_hit_tmp, i_Data, "add_hit"))
		{
			return false;
		}
		secure_add_hit = add_hit_tmp;
		// 追加ステータス
		int add_offense_tmp = secure_add_offense;
		if (!_parse(ref add_offense_tmp, i_Data, "add_offense"))
		{
			return false;
		}
		secure_add_offense = add_offense_tmp;
		// 追加ステータス
		int add_avoidance_tmp = secure_add_avoidance;
		if (!_parse(ref add_avoidance_tmp, i_Data, "add_avoidance"))
		{
			return false;
		}
		secure_add_avoidance = add_avoidance_tmp;
		// 追加ステータス
		int add_defense_tmp = secure_add_defense;
		if (!_parse(ref add_defense_tmp, i_Data, "add_defense"))
		{
			return false;
		}
		secure_add_defense = add_defense_tmp;
		// 追加ステータス
		int add_speed_tmp = secure_add_speed;
		if (!_parse(ref add_speed_tmp, i_Data, "add_speed"))
		{
			return false;
		}
		secure_add_speed = add_speed_tmp;
		// 追加ステータス
		int add_sp_tmp = secure_add_sp;
		if (!_parse(ref add_sp_tmp, i_Data, "add_sp"))
		{
			return false;
		}
		secure_add_sp = add_sp_tmp;
		// Reached only after all fourteen columns parse.
		return true;
	}

	/// <summary>
	/// マスタデータ
	/// </summary>
	public NR_parts_mst_tank_base master_data
	{
		get
		{
			// Cached only once a non-null master is found, so a failed lookup is retried on the
			// next access.
			if (m_master_data == null)
			{
				// Uses the decoded m_tank_base_id, so the master always matches the id last stored
				// by initialize at the time of first access.
				m_master_data = Global.param.master.GetMstTankBaseData(m_tank_base_id, true);
			}
			return m_master_data;
		}
	}
	private NR_parts_mst_tank_base m_master_data;

	#region IItem
	/// <summary>
	/// Taken from the master's tank_base_id, not from this row's stored column.
	/// </summary>
	public string item_id { get { return master_data.tank_base_id; } }
	public string name { get { return master_data.name; } }
	public int type { get { return master_data.type; } }
	public int kind { get { return master_data.kind; } }
	public int rarity { get { return master_data.rarity; } }
	public int is_disposable { get { return master_data.is_disposable; } }
	/// <summary>
	/// gold_price comes from the master's price field; there is no master gold_price here.
	/// </summary>
	public int gold_price { get { return master_data.price; } }
	public int sale_price { get { return master_data.sale_price; } }
	public int mt_price { get { return master_data.mt_price; } }
	/// <summary>
	/// condition_hr and lp come from the master unchanged, with no enhancement applied.
	/// </summary>
	public int condition_hr { get { return master_data.condition_hr; } }
	public int lp { get { return master_data.lp; } }
	/// <summary>
	/// Each combat stat here is GetEnhanceParam(master value, enhance_num). The add_ columns stored
	/// on this row do not enter these getters.
	/// </summary>
	public int sp { get { return MLCalculateUtil.GetEnhanceParam(master_data.sp, m_enhance_num); } }
	public int hit { get { return MLCalculateUtil.GetEnhanceParam(master_data.hit, m_enhance_num); } }
	public int offense { get { return MLCalculateUtil.GetEnhanceParam(master_data.offense, m_enhance_num); } }
	public int avoidance { get { return MLCalculateUtil.GetEnhanceParam(master_data.avoidance, m_enhance_num); } }
	public int defense { get { return MLCalculateUtil.GetEnhanceParam(master_data.defense, m_enhance_num); } }
	public int speed { get { return MLCalculateUtil.GetEnhanceParam(master_data.speed, m_enhance_num); } }
	public int critical { get { return MLCalculateUtil.GetEnhanceParam(master_data.critical, m_enhance_num); } }
	public int perception { get { return MLCalculateUtil.GetEnhanceParam(master_data.perception, m_enhance_num); } }
	public int combat { get { return MLCalculateUtil.GetEnhanceParam(master_data.combat, m_enhance_num); } }
	public int operation { get { return MLCalculateUtil.GetEnhanceParam(master_data.operation, m_enhance_num); } }
	public int lucky { get { return MLCalculateUtil.GetEnhanceParam(master_data.lucky, m_enhance_num); } }

	/// <summary>
	/// Attribute values are read from the master with no enhancement.
	/// </summary>
	public int attr_normal { get { return master_data.attr_normal; } }
	public int attr_fire { get { return master_data.attr_fire; } }
	public int attr_cold { get { return master_data.attr_cold; } }
	public int attr_electric { get { return master_data.attr_electric; } }
	public int attr_lazer { get { return master_data.attr_lazer; } }
	public int attr_sonic { get { return master_data.attr_sonic; } }
	public int attr_air { get { return master_data.attr_air; } }
	public int attr_water { get { return master_data.attr_water; } }

	/// <summary>
	/// The abnr_ values are likewise read straight from the master.
	/// </summary>
	public int abnr_poison { get { return master_data.abnr_poison; } }
	public int abnr_acid { get { return master_data.abnr_acid; } }
	public int abnr_paralysis { get { return master_data.abnr_paralysis; } }
	public int abnr_sleep { get { return master_data.abnr_sleep; } }
	public int abnr_chaos { get { return master_data.abnr_chaos; } }
	public int abnr_flame { get { return master_data.abnr_flame; } }
	public int abnr_freeze { get { return master_data.abnr_freeze; } }
	public int abnr_exclude { get { return master_data.abnr_exclude; } }
	public int abnr_gas { get { return master_data.abnr_gas; } }

	// マスタ
	public IItemPropertyMaster property_master { get { return this.master_data; } }

	// IItemのimplements
	public int num { get { return 1; } }
	/// <summary>
	/// The generic item id is user_tank_base_id, and num above is always 1, since each row stands
	/// for a single tank base.
	/// </summary>
	public long user_item_id { get { return user_tank_base_id; } }
	public int table_type { get { return master_data.table_type; } }
	public string icon { get { return master_data.icon; } }

	#endregion

	/// <summary>
	/// 結合データ取得
	/// </summary>
	public string getCombinationData()
	{
		StringBuilder sb = new StringBuilder();
		// A null user_tank_id prints as an empty field, for example "4,9,,t1,...;". A set id
		// prints as its decoded number.
		return sb.Append(string.Concat(new object[]{secure_user_tank_base_id,",",secure_user_id,",",secure_user_tank_id,",",secure_tank_base_id,",",secure_enhance_num,",",secure_skill_level,",",secure_is_protect,",",secure_fix_user_tank_base_id,",",secure_add_hit,",",secure_add_offense,",",secure_add_avoidance,",",secure_add_defense,",",secure_add_speed,",",secure_add_sp,";"})).ToString();
	}
}
