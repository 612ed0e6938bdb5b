/*
 * Holds a per-user record of stat, attribute and status adjustments, which initialize fills from a
 * keyed dictionary with one key per field. The public properties expose the record in two forms:
 * the *_per getters return the stored integers as they are, while the *_rate and *_val getters
 * first check is_valid and give a neutral 1.0 or 0 unless is_valid is exactly 1. The five *_rate
 * getters turn a percentage into a multiplier, and the attribute and status *_val getters pass the
 * integer through unchanged. getCombinationData flattens the same fields, in declaration order,
 * into one comma-separated line.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class NR_parts_user_doping : NR_Base_parts
{
	/// <summary>
	/// Multiplier form of m_hit_per. The int is cast to float before dividing so the fraction is
	/// kept: m_hit_per 25 gives 1.0 + 0.25 = 1.25, and m_hit_per -10 gives 0.9. Nothing clamps the
	/// result, so -100 gives 0.0 and -150 gives -0.5.
	/// </summary>
	public float hit_rate
	{
		get
		{
			// Any is_valid other than 1, including the default 0, returns the neutral multiplier
			// 1.0 whatever m_hit_per holds.
			if(is_valid != 1)
			{
				return 1.0f;
			}
			
			//命中率
			return 1.0f+(float)m_hit_per/100.0f;
		}
	}
	/// <summary>
	/// Applies the hit_rate rule to m_offense_per. avoidance_rate, defense_rate and speed_rate
	/// below repeat it for their own fields, so a change to the formula has to be made in all five
	/// getters.
	/// </summary>
	public float offense_rate
	{
		get
		{
			if(is_valid != 1)
			{
				return 1.0f;
			}

			//攻撃率
			return 1.0f+(float)m_offense_per/100.0f;
		}
	}
	public float avoidance_rate
	{
		get
		{
			if(is_valid != 1)
			{
				return 1.0f;
			}

			//回避率
			return 1.0f+(float)m_avoidance_per/100.0f;
		}
	}
	public float defense_rate
	{
		get
		{
			if(is_valid != 1)
			{
				return 1.0f;
			}

			//防御率
			return 1.0f+(float)m_defense_per/100.0f;
		}
	}
	public float speed_rate
	{
		get
		{
			if(is_valid != 1)
			{
				return 1.0f;
			}

			//素早さ率
			return 1.0f+(float)m_speed_per/100.0f;
		}
	}
	/// <summary>
	/// Attribute values are not scaled: the stored integer is returned as is, so 15 stays 15. The
	/// invalid fallback here is 0 rather than 1.0, and the seven getters after this one have the
	/// same shape for their own attribute fields.
	/// </summary>
	public int attr_normal_val
	{
		get
		{
			if(is_valid != 1)
			{
				return 0;
			}
			
			//ノーマル属性値
			return m_attr_normal_per;
		}
	}
	public int attr_fire_val
	{
		get
		{
			if(is_valid != 1)
			{
				return 0;
			}
			
			//火属性値
			return m_attr_fire_per;
		}
	}
	public int attr_cold_val
	{
		get
		{
			if(is_valid != 1)
			{
				return 0;
			}
			
			//氷属性値
			return m_attr_cold_per;
		}
	}
	public int attr_electric_val
	{
		get
		{
			if(is_valid != 1)
			{
				return 0;
			}
			
			//雷属性値
			return m_attr_electric_per;
		}
	}
	public int attr_lazer_val
	{
		get
		{
			if(is_valid != 1)
			{
				return 0;
			}
			
			//光線属性値
			return m_attr_lazer_per;
		}
	}
	public int attr_sonic_val
	{
		get
		{
			if(is_valid != 1)
			{
				return 0;
			}
			
			//音属性値
			return m_attr_sonic_per;
		}
	}
	public int attr_air_val
	{
		get
		{
			if(is_valid != 1)
			{
				return 0;
			}
			
			//風属性値
			return m_attr_air_per;
		}
	}
	public int attr_water_val
	{
		get
		{
			if(is_valid != 1)
			{
				return 0;
			}
			
			//水属性値
			return m_attr_water_per;
		}
	}

	//状態異常率
	public int abnr_poison_val	//猛毒値
	{
		// The nine status getters use the same check as the attribute getters. They return the raw
		// m_abnr_* integer when is_valid is 1 and 0 otherwise.
		get
		{
			if(is_valid != 1)
			{
				return 0;
			}
			
			return m_abnr_poison_per;
		}
	}
	public int abnr_acid_val	//酸値
	{
		get
		{
			if(is_valid != 1)
			{
				return 0;
			}
			
			return m_abnr_acid_per;
		}
	}
	public int abnr_paralysis_val	//しびれ値
	{
		get
		{
			if(is_valid != 1)
			{
				return 0;
			}
			
			return m_abnr_paralysis_per;
		}
	}
	public int abnr_sleep_val	//眠り値
	{
		get
		{
			if(is_valid != 1)
			{
				return 0;
			}
			
			return m_abnr_sleep_per;
		}
	}
	public int abnr_chaos_val	//混乱値
	{
		get
		{
			if(is_valid != 1)
			{
				return 0;
			}
			
			return m_abnr_chaos_per;
		}
	}
	public int abnr_flame_val	//炎上値
	{
		get
		{
			if(is_valid != 1)
			{
				return 0;
			}
			
			return m_abnr_flame_per;
		}
	}
	public int abnr_freeze_val	//凍結値
	{
		get
		{
			if(is_valid != 1)
			{
				return 0;
			}
			
			return m_abnr_freeze_per;
		}
	}
	public int abnr_exclude_val	//排斥値
	{
		get
		{
			if(is_valid != 1)
			{
				return 0;
			}
			
			return m_abnr_exclude_per;
		}
	}
	public int abnr_gas_val	//瘴毒値
	{
		get
		{
			if(is_valid != 1)
			{
				return 0;
			}
			
			return m_abnr_gas_per;
		}
	}

	/// <summary>
	/// Replaced by the user_id entry when initialize parses it. Until then this literal is the
	/// value user_id returns.
	/// </summary>
	private long	m_user_id					= -1615635290;                      /** ユーザーID */
	public long		user_id						{ get { return m_user_id;						}}
	/// <summary>
	/// Read by every *_rate and *_val getter, and only the exact value 1 enables them. Values such
	/// as 0, 2 or -1 all give neutral results, while the *_per getters ignore this flag.
	/// </summary>
	private int		m_is_valid					= 0;                                /** 有効フラグ */
	public int		is_valid					{ get { return m_is_valid;						}}
	/// <summary>
	/// bar_menu_id is held only as Base64 in this field. The private property below decodes it as
	/// UTF-8 on every read and re-encodes it on every write, and null passes through both
	/// directions as null.
	/// </summary>
	private string	m_bar_menu_id_str			= null;                             /** BarMenuID */
	private string	m_bar_menu_id				{ get { return m_bar_menu_id_str != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(m_bar_menu_id_str)) : null;		} set { m_bar_menu_id_str = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }}
	/// <summary>
	/// Returns the decoded text, not the stored Base64 string.
	/// </summary>
	public string	bar_menu_id					{ get { return m_bar_menu_id;						}}
	/// <summary>
	/// Percentage points that hit_rate adds to 1.0. The other four stat *_per fields feed their
	/// matching *_rate getter in the same way.
	/// </summary>
	private int		m_hit_per					= 0;                                /** 命中率上昇値 */
	public int		hit_per						{ get { return m_hit_per;						}} 
	private int		m_offense_per				= 0;                                /** 攻撃率上昇値 */
	public int		offense_per					{ get { return m_offense_per;						}}
	private int		m_avoidance_per				= 0;                                /** 回避率上昇値 */
	public int		avoidance_per				{ get { return m_avoidance_per;						}}
	private int		m_defense_per				= 0;                                /** 防御率上昇値 */
	public int		defense_per					{ get { return m_defense_per;						}}
	private int		m_speed_per					= 0;                                /** 速度率上昇値 */
	public int		speed_per					{ get { return m_speed_per;						}}
	
	/// <summary>
	/// Attribute fields come back unscaled from the attr_*_val getters when is_valid is 1, and
	/// always raw from attr_*_per.
	/// </summary>
	private int		m_attr_normal_per			= 0;                                /** normal属性率上昇値  */
	public int		attr_normal_per				{ get { return m_attr_normal_per;						}}
	private int		m_attr_fire_per				= 0;                                /** fire属性率上昇値 */
	public int		attr_fire_per				{ get { return m_attr_fire_per;						}}
	private int		m_attr_cold_per				= 0;                                /** cold属性率上昇値 */
	public int		attr_cold_per				{ get { return m_attr_cold_per;						}}
	private int		m_attr_electric_per			= 0;                                /** electric属性率上昇値  */
	public int		attr_electric_per			{ get { return m_attr_electric_per;						}}
	private int		m_attr_lazer_per			= 0;                                /** lazer属性率上昇値 */
	public int		attr_lazer_per				{ get { return m_attr_lazer_per;						}}
	private int		m_attr_sonic_per			= 0;                                /** sonic属性率上昇値  */
	public int		attr_sonic_per				{ get { return m_attr_sonic_per;						}}
	private int		m_attr_air_per				= 0;                                /** air属性率上昇値  */
	public int		attr_air_per				{ get { return m_attr_air_per;						}}
	private int		m_attr_water_per			= 0;                                /** water属性率上昇値  */
	public int		attr_water_per				{ get { return m_attr_water_per;						}}

	//状態異常
	private int		m_abnr_poison_per			= 0;                                /** Poison異常上昇値  */
	public int		abnr_poison_per				{ get { return m_abnr_poison_per;						}}
	private int		m_abnr_acid_per				= 0;                                /** Acid異常上昇値 */
	public int		abnr_acid_per				{ get { return m_abnr_acid_per;						}}
	private int		m_abnr_paralysis_per		= 0;                                /** Paralysis異常上昇値 */
	public int		abnr_paralysis_per			{ get { return m_abnr_paralysis_per;						}}
	private int		m_abnr_sleep_per			= 0;                                /** Sleep異常上昇値  */
	public int		abnr_sleep_per				{ get { return m_abnr_sleep_per;						}}
	private int		m_abnr_chaos_per			= 0;                                /** Chaos異常上昇値 */
	public int		abnr_chaos_per				{ get { return m_abnr_chaos_per;						}}
	private int		m_abnr_flame_per			= 0;                                /** Flame異常上昇値	*/
	public int		abnr_flame_per				{ get { return m_abnr_flame_per;						}}
	private int		m_abnr_freeze_per			= 0;                                /** Freeze異常上昇値  */
	public int		abnr_freeze_per				{ get { return m_abnr_freeze_per;						}}
	private int		m_abnr_exclude_per			= 0;                                /** Exclude異常上昇値  */
	public int		abnr_exclude_per			{ get { return m_abnr_exclude_per;						}}
	private int		m_abnr_gas_per				= 0;                                /** Gas異常上昇値 */
	public int		abnr_gas_per				{ get { return m_abnr_gas_per;						}}

	/// <summary>
	/// データ初期化
	/// </summary>
	public override bool	initialize(Dictionary<object, object> i_Data)
	{
		// A null dictionary fails before any field is touched.
		if(i_Data == null)
		{
			return false;
		}

		{
			// Each block seeds a local with the current value, lets _parse fill it by reference,
			// and stores it back only when _parse returns true. A false return exits at once, so
			// fields parsed earlier keep their new values and later fields keep their old ones.
			// The 25 blocks run in declaration order.
			long			user_id						= m_user_id;
			
			if(_parse(ref user_id, i_Data, "user_id") == false) { return false; }

			m_user_id = user_id;
		}
		
		{
			int				is_valid					= m_is_valid;
			
			if(_parse(ref is_valid, i_Data, "is_valid") == false) { return false; }

			m_is_valid = is_valid;
		}

		{
			// Going through m_bar_menu_id decodes the stored Base64 before it is handed to _parse,
			// and the assignment re-encodes the result.
			string			bar_menu_id					= m_bar_menu_id;
			
			if(_parse(ref bar_menu_id, i_Data, "bar_menu_id", true) == false) { return false; }
			
			m_bar_menu_id = bar_menu_id;
		}
		
		{
			int				hit_per						= m_hit_per;
			
			if(_parse(ref hit_per, i_Data, "hit_per") == false) { return false; }

			m_hit_per = hit_per;
		}

		{
			int				offense_per					= m_offense_per;
			
			if(_parse(ref offense_per, i_Data, "offense_per") == false) { return false; }

			m_offense_per = offense_per;
		}

		{
			int				avoidance_per				= m_avoidance_per;
			
			if(_parse(ref avoidance_per, i_Data, "avoidance_per") == false) { return false; }

			m_avoidance_per = avoidance_per;
		}

		{
			int				defense_per					= m_defense_per;
			
			if(_parse(ref defense_per, i_Data, "defense_per") == false) { return false; }

			m_defense_per = defense_per;
		}

		{
			int				speed_per					= m_speed_per;
			
			if(_parse(ref speed_per, i_Data, "speed_per") == false) { return false; }

			m_speed_per = speed_per;
		}
		
		{
			int				attr_normal_per				= m_attr_normal_per;
			
			if(_parse(ref attr_normal_per, i_Data, "attr_normal_per") == false) { return false; }

			m_attr_normal_per = attr_normal_per;
		}
		
		{
			int				attr_fire_per				= m_attr_fire_per;
			
			if(_parse(ref attr_fire_per, i_Data, "attr_fire_per") == false) { return false; }

			m_attr_fire_per = attr_fire_per;
		}
		
		{
			int				attr_cold_per				= m_attr_cold_per;
			
			if(_parse(ref attr_cold_per, i_Data, "attr_cold_per") == false) { return false; }

			m_attr_cold_per = attr_cold_per;
		}
		
		{
			int				attr_electric_per			= m_attr_electric_per;
			
			if(_parse(ref attr_electric_per, i_Data, "attr_electric_per") == false) { return false; }

			m_attr_electric_per = attr_electric_per;
		}
		
		{
			int				attr_lazer_per				= m_attr_lazer_per;
			
			if(_parse(ref attr_lazer_per, i_Data, "attr_lazer_per") == false) { return false; }

			m_attr_lazer_per = attr_lazer_per;
		}
		
		{
			int				attr_sonic_per				= m_attr_sonic_per;
			
			if(_parse(ref attr_sonic_per, i_Data, "attr_sonic_per") == false) { return false; }

			m_attr_sonic_per = attr_sonic_per;
		}
		
		{
			int				attr_air_per				= m_attr_air_per;
			
			if(_parse(ref attr_air_per, i_Data, "attr_air_per") == false) { return false; }

			m_attr_air_per = attr_air_per;
		}
		
		{
			int				attr_water_per				= m_attr_water_per;
			
			if(_parse(ref attr_water_per, i_Data, "attr_water_per") == false) { return false; }

			m_attr_water_per = attr_water_per;
		}
		
		{
			int				abnr_poison_per				= m_abnr_poison_per;
			
			if(_parse(ref abnr_poison_per, i_Data, "abnr_poison_per") == false) { return false; }

			m_abnr_poison_per = abnr_poison_per;
		}
		
		{
			int				abnr_acid_per				= m_abnr_acid_per;
			
			if(_parse(ref abnr_acid_per, i_Data, "abnr_acid_per") == false) { return false; }

			m_abnr_acid_per = abnr_acid_per;
		}
		
		{
			int				abnr_paralysis_per			= m_abnr_paralysis_per;
			
			if(_parse(ref abnr_paralysis_per, i_Data, "abnr_paralysis_per") == false) { return false; }

			m_abnr_paralysis_per = abnr_paralysis_per;
		}
		
		{
			int				abnr_sleep_per				= m_abnr_sleep_per;
			
			if(_parse(ref abnr_sleep_per, i_Data, "abnr_sleep_per") == false) { return false; }

			m_abnr_sleep_per = abnr_sleep_per;
		}
		
		{
			int				abnr_chaos_per				= m_abnr_chaos_per;
			
			if(_parse(ref abnr_chaos_per, i_Data, "abnr_chaos_per") == false) { return false; }

			m_abnr_chaos_per = abnr_chaos_per;
		}
		
		{
			int				abnr_flame_per				= m_abnr_flame_per;
			
			if(_parse(ref abnr_flame_per, i_Data, "abnr_flame_per") == false) { return false; }

			m_abnr_flame_per = abnr_flame_per;
		}
		
		{
			int				abnr_freeze_per				= m_abnr_freeze_per;
			
			if(_parse(ref abnr_freeze_per, i_Data, "abnr_freeze_per") == false) { return false; }

			m_abnr_freeze_per = abnr_freeze_per;
		}
		
		{
			int				abnr_exclude_per			= m_abnr_exclude_per;
			
			if(_parse(ref abnr_exclude_per, i_Data, "abnr_exclude_per") == false) { return false; }

			m_abnr_exclude_per = abnr_exclude_per;
		}
		
		{
			int				abnr_gas_per				= m_abnr_gas_per;
			
			if(_parse(ref abnr_gas_per, i_Data, "abnr_gas_per") == false) { return false; }

			m_abnr_gas_per = abnr_gas_per;
		}
		
		// Reached only when all 25 keys were parsed.
		return true;
	}

	/// <summary>
	/// Writes the 25 fields in declaration order, separated by commas and ended by a semicolon. For
	/// example, user_id 7, is_valid 1, bar_menu_id M1 and every other field 0 give 7,1,M1 followed
	/// by 22 comma-separated zeros and the semicolon.
	/// </summary>
	public string		getCombinationData()
	{
		System.Text.StringBuilder builder = new System.Text.StringBuilder();
		builder.Append(m_user_id);
		builder.Append(",");
		builder.Append(m_is_valid);
		builder.Append(",");
		// Appends the decoded id. A null id appends nothing, which leaves two commas side by side,
		// so the column count stays the same.
		builder.Append(m_bar_menu_id);
		builder.Append(",");
		builder.Append(m_hit_per);
		builder.Append(",");
		builder.Append(m_offense_per);
		builder.Append(",");
		builder.Append(m_avoidance_per);
		builder.Append(",");
		builder.Append(m_defense_per);
		builder.Append(",");
		builder.Append(m_speed_per);
		builder.Append(",");
		builder.Append(m_attr_normal_per);
		builder.Append(",");
		builder.Append(m_attr_fire_per);
		builder.Append(",");
		builder.Append(m_attr_cold_per);
		builder.Append(",");
		builder.Append(m_attr_electric_per);
		builder.Append(",");
		builder.Append(m_attr_lazer_per);
		builder.Append(",");
		builder.Append(m_attr_sonic_per);
		builder.Append(",");
		builder.Append(m_attr_air_per);
		builder.Append(",");
		builder.Append(m_attr_water_per);
		builder.Append(",");
		builder.Append(m_abnr_poison_per);
		builder.Append(",");
		builder.Append(m_abnr_acid_per);
		builder.Append(",");
		builder.Append(m_abnr_paralysis_per);
		builder.Append(",");
		builder.Append(m_abnr_sleep_per);
		builder.Append(",");
		builder.Append(m_abnr_chaos_per);
		builder.Append(",");
		builder.Append(m_abnr_flame_per);
		builder.Append(",");
		builder.Append(m_abnr_freeze_per);
		builder.Append(",");
		builder.Append(m_abnr_exclude_per);
		builder.Append(",");
		builder.Append(m_abnr_gas_per);
		// The semicolon, not a comma, marks the end of this record.
		builder.Append(";");
		return builder.ToString();
	}
}
