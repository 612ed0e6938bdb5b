/*
 * Holds one row of tank-part master data, read from a dictionary keyed by column name and exposed
 * through read-only properties. initialize must run before any property is read, because it is the
 * only code that fills the fields. It parses the columns in a fixed order and returns false at the
 * first one that fails. The IItemPropertyMaster members turn the stored columns into item-level
 * values, such as an icon, an MT price and bonus values per element. getCombinationData writes the
 * fields back out as one comma-separated record ending in a semicolon.
 */
using UnityEngine;
using System.Collections.Generic;

//*
// 戦車機能のマスター
//*
[System.Serializable]
public class NR_parts_mst_tank_parts : NR_Base_parts, IItemPropertyMaster
{
	//-----------------
	// マスターデータ
	//-----------------
		
		string m_tank_parts_id;			// ユニークキー
		/// <summary>
		/// Unique key of the row; item_id returns this same value.
		/// </summary>
		public string tank_parts_id { get{ return m_tank_parts_id; } }
	
		string m_name;					// 名称
		public string name { get{ return m_name; } }
		
		int m_type;						// タイプ
		public int type { get{ return m_type; } }
	
		int m_kind;						// 種別
		public int kind { get{ return m_kind; } }
	
		int m_rarity;					// レアリティ
		public int rarity { get{ return m_rarity; } }
	
		int m_is_disposable;			// 使い捨てフラグ
		public int is_disposable { get{ return m_is_disposable; } }
	
		int m_price;					// 価格
		public int price { get{ return m_price; } }
	
		int m_sale_price;				// 売却価格
		public int sale_price { get{ return m_sale_price; } }
		
		/// <summary>
		/// Nullable, unlike the other numeric columns, so a row can have no MT value; mt_price
		/// turns that null into 0.
		/// </summary>
		int? m_mt;						//	生産MT
		public int? mt { get{ return m_mt; } }

		int m_attack_target_type;		//	戦車機能ロスト判定
		public int attack_target_type { get{ return m_attack_target_type; } }
		
		/// <summary>
		/// attack_count_min and attack_count_max are only read together, as the two bounds passed
		/// by GetAttackCount.
		/// </summary>
		int m_attack_count_min;			// 攻撃回数 Min
		public int attack_count_min { get{ return m_attack_count_min; } }
	
		int m_attack_count_max;			// 攻撃回数  Max
		public int attack_count_max { get{ return m_attack_count_max; } }
	
		int m_bullet_num_max;			// 弾数Max
		public int bullet_num_max { get{ return m_bullet_num_max; } }
		
		int m_bullet_num_max_limit;		// 弾数制限
		public int bullet_num_max_limit { get{ return m_bullet_num_max_limit; } }

		int m_sp;						// 必要スキルポイント
		public int sp { get{ return m_sp; } }
	
		int m_hit;						// 命中
		public int hit { get{ return m_hit; } }
	
		int m_offense;					// 攻撃力
		public int offense { get{ return m_offense; } }
	
		int m_avoidance;				// 回避
		public int avoidance { get{ return m_avoidance; } }
	
		int m_defense;					// 防御
		public int defense { get{ return m_defense; } }
	
		int m_speed;					// 移動速度
		public int speed { get{ return m_speed; } }
		
		int m_critical;					// 致命傷
		public int critical { get{ return m_critical; } }

		int m_perception;				// 知覚
		public int perception { get{ return m_perception; } }
	
		int m_combat;					// 戦闘
		public int combat { get{ return m_combat; } }
	
		int m_operation;				// 操作
		public int operation { get{ return m_operation; } }
	
		int m_lucky;					// 幸運
		public int lucky { get{ return m_lucky; } }

		/// <summary>
		/// Two generic bonus slots, each an element id paired with a value. The bonus_attr_*
		/// getters in the interface region search these slots for one element at a time.
		/// </summary>
		int m_bonus_attr_1;				// 加算パラメータ 1
		public int bonus_attr_1 { get{ return m_bonus_attr_1; } }
	
		int m_bonus_attr_val_1;			// 加算パラメータ値 1
		public int bonus_attr_val_1 { get{ return m_bonus_attr_val_1; } }
		
		
		int m_bonus_attr_2;				// 加算パラメータ 2
		public int bonus_attr_2 { get{ return m_bonus_attr_2; } }
	
		int m_bonus_attr_val_2;			// 加算パラメータ値 2
		public int bonus_attr_val_2 { get{ return m_bonus_attr_val_2; } }
		
		/// <summary>
		/// The type/value pair here is stored and serialized only; no getter in this class combines
		/// it with the attr_* or bonus_attr_* values.
		/// </summary>
		int m_bonus_type;				// 加算戦車機能種別
		public int bonus_type { get{ return m_bonus_type; } }
		
		int m_bonus_type_val;			// 加算戦車機能値
		public int bonus_type_val { get{ return m_bonus_type_val; } }

		int m_attr_normal;				// 武器属性 無
		public int attr_normal { get{ return m_attr_normal; } }

		int m_attr_fire;				// 武器属性 炎熱
		public int attr_fire { get{ return m_attr_fire; } }

		int m_attr_cold;				// 武器属性 冷凍
		public int attr_cold { get{ return m_attr_cold; } }

		int m_attr_electric;			// 武器属性 電撃
		public int attr_electric { get{ return m_attr_electric; } }

		int m_attr_lazer;				// 武器属性 光撃
		public int attr_lazer { get{ return m_attr_lazer; } }

		int m_attr_sonic;				// 武器属性 音撃
		public int attr_sonic { get{ return m_attr_sonic; } }

		int m_attr_air;					// 武器属性 空撃
		public int attr_air { get{ return m_attr_air; } }

		int m_attr_water;				// 武器属性 水撃
		public int attr_water { get{ return m_attr_water; } }

		int m_abnr_poison;				// 状態異常 毒
		public int abnr_poison { get{ return m_abnr_poison; } }

		int m_abnr_acid;				// 状態異常 酸
		public int abnr_acid { get{ return m_abnr_acid; } }

		int m_abnr_paralysis;			// 状態異常 感電
		public int abnr_paralysis { get{ return m_abnr_paralysis; } }

		int m_abnr_sleep;				// 状態異常 睡眠
		public int abnr_sleep { get{ return m_abnr_sleep; } }

		int m_abnr_chaos;				// 状態異常 幻惑
		public int abnr_chaos { get{ return m_abnr_chaos; } }

		int m_abnr_flame;				// 状態異常 火
		public int abnr_flame { get{ return m_abnr_flame; } }

		int m_abnr_freeze;				// 状態異常 冷
		public int abnr_freeze { get{ return m_abnr_freeze; } }
	
		int m_abnr_exclude;				// 状態異常 麻痺
		public int abnr_exclude { get{ return m_abnr_exclude; } }
		
		int m_abnr_gas;					// 状態異常 ガス
		public int abnr_gas { get{ return m_abnr_gas; } }

		/// <summary>
		/// The three skill ids, like the model, sound and effect names below, are string columns
		/// that initialize parses with a false flag.
		/// </summary>
		string m_skill_id_1;			// パッシブスキル1
		public string skill_id_1 { get{ return m_skill_id_1; } }
	
		string m_skill_id_2;			// パッシブスキル2
		public string skill_id_2 { get{ return m_skill_id_2; } }
	
		string m_skill_id_3;			// パッシブスキル3
		public string skill_id_3 { get{ return m_skill_id_3; } }

		string m_description;			// 説明
		public string description { get{ return m_description; } }

		int m_color_change;				// カラーチェンジ
		public int color_change { get{ return m_color_change; } }

		string m_model;					// モデル
		public string model { get{ return m_model; } }

		string m_attack_se;				// 攻撃SE
		public string attack_se { get{ return m_attack_se; } }

		string m_hit_se;				// 被弾SE
		public string hit_se { get{ return m_hit_se; } }

		string m_attack_eff;			// 攻撃エフェクト
		public string attack_eff { get{ return m_attack_eff; } }

		string m_hit_eff;				// 被弾エフェクト
		public string hit_eff { get{ return m_hit_eff; } }
	
	//------------------
	// プロパティ
	//------------------
		
		// 攻撃回数
		public int GetAttackCount()
		{
			// Returns MathUtil.RandomRange over the two count columns. It is called again on every
			// request, so a caller that needs one stable count for an attack must keep the value
			// it got. Whether attack_count_max itself can come back depends on how RandomRange
			// treats its upper bound.
			return MathUtil.RandomRange( attack_count_min, attack_count_max );
		}	
		
		#region IItemPropertyMaster
		/// <summary>
		/// The item id is the tank-part key, so code that works through the interface looks parts
		/// up by the same id as initialize reads.
		/// </summary>
		public string item_id { get { return tank_parts_id; } }
		/// <summary>
		/// The icon depends only on kind, so all parts of one kind share an icon whatever their
		/// rarity or model.
		/// </summary>
		public string icon { get { return MLIcon.GetTankPartsIcon(kind, false); } }
		/// <summary>
		/// Tags the item with the parts-master table constant, so interface users can tell which
		/// master table the item_id belongs to.
		/// </summary>
		public int table_type { get { return (int)CommonConstant.TABLE_TYPE.PARTS_MST_TANK_PARTS; } }
		public int gold_price { get { return m_price; } }
		/// <summary>
		/// A null mt becomes 0. For example, mt = null gives mt_price 0, and mt = 150 gives 150.
		/// </summary>
		public int mt_price { get { return mt == null? 0: (int)mt; } }
		/// <summary>
		/// Slot 1 is checked before slot 2, so only the first match counts. With bonus_attr_1 =
		/// N/30 and bonus_attr_2 = N/20 this returns 30, not 50. If neither slot names N, it
		/// returns 0.
		/// </summary>
		public int bonus_attr_normal { get	{
				if (bonus_attr_1 == (int)CommonConstant.ELEMENTTYPE.N)		return bonus_attr_val_1;
				if (bonus_attr_2 == (int)CommonConstant.ELEMENTTYPE.N)		return bonus_attr_val_2;
				return 0;
			}
		}
		/// <summary>
		/// Same slot order as bonus_attr_normal, matched against ELEMENTTYPE.F.
		/// </summary>
		public int bonus_attr_fire { get	{
				if (bonus_attr_1 == (int)CommonConstant.ELEMENTTYPE.F)		return bonus_attr_val_1;
				if (bonus_attr_2 == (int)CommonConstant.ELEMENTTYPE.F)		return bonus_attr_val_2;
				return 0;
			}
		}
		/// <summary>
		/// Same slot order, matched against ELEMENTTYPE.C.
		/// </summary>
		public int bonus_attr_cold { get	{
				if (bonus_attr_1 == (int)CommonConstant.ELEMENTTYPE.C)		return bonus_attr_val_1;
				if (bonus_attr_2 == (int)CommonConstant.ELEMENTTYPE.C)		return bonus_attr_val_2;
				return 0;
			}
		}
		/// <summary>
		/// Same slot order, matched against ELEMENTTYPE.E.
		/// </summary>
		public int bonus_attr_electric { get	{
				if (bonus_attr_1 == (int)CommonConstant.ELEMENTTYPE.E)		return bonus_attr_val_1;
				if (bonus_attr_2 == (int)CommonConstant.ELEMENTTYPE.E)		return bonus_attr_val_2;
				return 0;
			}
		}
		/// <summary>
		/// Same slot order, matched against ELEMENTTYPE.L.
		/// </summary>
		public int bonus_attr_lazer { get	{
				if (bonus_attr_1 == (int)CommonConstant.ELEMENTTYPE.L)		return bonus_attr_val_1;
				if (bonus_attr_2 == (int)CommonConstant.ELEMENTTYPE.L)		return bonus_attr_val_2;
				return 0;
			}
		}
		/// <summary>
		/// The sonic bonus is matched against ELEMENTTYPE.SHOCK, not against a member named for
		/// sonic. A slot with another id adds nothing here.
		/// </summary>
		public int bonus_attr_sonic { get	{
				if (bonus_attr_1 == (int)CommonConstant.ELEMENTTYPE.SHOCK)	return bonus_attr_val_1;
				if (bonus_attr_2 == (int)CommonConstant.ELEMENTTYPE.SHOCK)	return bonus_attr_val_2;
				return 0;
			}
		}
		/// <summary>
		/// The air bonus is matched against ELEMENTTYPE.WIND. Slot 1 still wins when both slots
		/// name WIND.
		/// </summary>
		public int bonus_attr_air { get	{
				if (bonus_attr_1 == (int)CommonConstant.ELEMENTTYPE.WIND)	return bonus_attr_val_1;
				if (bonus_attr_2 == (int)CommonConstant.ELEMENTTYPE.WIND)	return bonus_attr_val_2;
				return 0;
			}
		}
		/// <summary>
		/// The water bonus is matched against ELEMENTTYPE.WATER. It returns 0 when neither slot is
		/// WATER.
		/// </summary>
		public int bonus_attr_water { get	{
				if (bonus_attr_1 == (int)CommonConstant.ELEMENTTYPE.WATER)	return bonus_attr_val_1;
				if (bonus_attr_2 == (int)CommonConstant.ELEMENTTYPE.WATER)	return bonus_attr_val_2;
				return 0;
			}
		}

		#endregion

	/// <summary>
	/// Returns false right away for a null dictionary. Otherwise each column is parsed in field
	/// order. On the first false from _parse the method stops, so fields parsed before that column
	/// hold the new row's values and later fields keep whatever they held before.
	/// </summary>
	public override bool initialize(Dictionary<object,object> i_Data )
	{
		if( i_Data == null ) return false;
		
		// The string columns pass a trailing flag: true for tank_parts_id, name and description,
		// and false for the skill, model, sound and effect columns. The int columns call the
		// overload without it.
		if(!_parse( ref m_tank_parts_id, i_Data, "tank_parts_id", true ) ) 
		{ 
			return false; 
		}
		if(!_parse( ref m_name, i_Data, "name", true ) ) 
		{ 
			return false; 
		}
		if(!_parse( ref m_type, i_Data, "type" ) ) 
		{ 
			return false; 
		}
		if(!_parse( ref m_kind, i_Data, "kind" ) ) 
		{ 
			return false; 
		}
		if(!_parse( ref m_rarity, i_Data, "rarity" ) ) 
		{ 
			return false; 
		}
		if(!_parse( ref m_is_disposable, i_Data, "is_disposable" ) ) 
		{ 
			return false; 
		}
		if(!_parse( ref m_price, i_Data, "price" ) ) 
		{ 
			return false; 
		}
		if(!_parse( ref m_sale_price, i_Data, "sale_price" ) ) 
		{ 
			return false; 
		}
		
		// m_mt is int?, so this call binds to the nullable overload of _parse, not the int one
		// used by the neighbouring columns.
		if(!_parse( ref m_mt, i_Data, "mt" ) )
		{
			return false;
		}

		if(!_parse( ref m_attack_target_type, i_Data, "attack_target_type" ) ) 
		{ 
			return false; 
		}
		if(!_parse( ref m_attack_count_min, i_Data, "attack_count_min" ) ) 
		{ 
			return false; 
		}
		if(!_parse( ref m_attack_count_max, i_Data, "attack_count_max" ) ) 
		{ 
			return false; 
		}
		if(!_parse( ref m_bullet_num_max, i_Data, "bullet_num_max" ) ) 
		{ 
			return false; 
		}
		if(!_parse( ref m_bullet_num_max_limit, i_Data, "bullet_num_max_limit" ) ) 
		{ 
			return false; 
		}
		
		if(!_parse( ref m_sp, i_Data, "sp" ) ) 
		{ 
			return false; 
		}
		if(!_parse( ref m_hit, i_Data, "hit" ) ) 
		{ 
			return false; 
		}
		if(!_parse( ref m_offense, i_Data, "offense" ) ) 
		{ 
			return false; 
		}
		if(!_parse( ref m_avoidance, i_Data, "avoidance" ) ) 
		{ 
			return false; 
		}
		if(!_parse( ref m_defense, i_Data, "defense" ) ) 
		{ 
			return false; 
		}
		if(!_parse( ref m_speed, i_Data, "speed" ) ) 
		{ 
			return false; 
		}
		if(!_parse( ref m_critical, i_Data, "critical" ) ) 
		{ 
			return false; 
		}
		if(!_parse( ref m_perception, i_Data, "perception" ) ) 
		{ 
			return false; 
		}
		if(!_parse( ref m_combat, i_Data, "combat" ) ) 
		{ 
			return false; 
		}
		if(!_parse( ref m_operation, i_Data, "operation" ) ) 
		{ 
			return false; 
		}
		if(!_parse( ref m_lucky, i_Data, "lucky" ) ) 
		{ 
			return false; 
		}
		
		// Both halves of each bonus slot must parse for the row to load. This is also where the
		// bonus_attr_* getters get their inputs.
		if(!_parse( ref m_bonus_attr_1, i_Data, "bonus_attr_1" ) ) 
		{ 
			return false; 
		}
		if(!_parse( ref m_bonus_attr_val_1, i_Data, "bonus_attr_val_1" ) ) 
		{ 
			return false; 
		}
		if(!_parse( ref m_bonus_attr_2, i_Data, "bonus_attr_2" ) ) 
		{ 
			return false; 
		}
		if(!_parse( ref m_bonus_attr_val_2, i_Data, "bonus_attr_val_2" ) ) 
		{ 
			return false; 
		}
		if(!_parse( ref m_bonus_type, i_Data, "bonus_type" ) ) 
		{ 
			return false; 
		}
		if(!_parse( ref m_bonus_type_val, i_Data, "bonus_type_val" ) ) 
		{ 
			return false; 
		}
		if(!_parse( ref m_attr_normal, i_Data, "attr_normal" ) ) 
		{ 
			return false; 
		}
		if(!_parse( ref m_attr_fire, i_Data, "attr_fire" ) ) 
		{ 
			return false; 
		}
		if(!_parse( ref m_attr_cold, i_Data, "attr_cold" ) ) 
		{ 
			return false; 
		}
		if(!_parse( ref m_attr_electric, i_Data, "attr_electric" ) ) 
		{ 
			return false; 
		}
		if(!_parse( ref m_attr_lazer, i_Data, "attr_lazer" ) ) 
		{ 
			return false; 
		}
		if(!_parse( ref m_attr_sonic, i_Data, "attr_sonic" ) ) 
		{ 
			return false; 
		}
		if(!_parse( ref m_attr_air, i_Data, "attr_air" ) ) 
		{ 
			return false; 
		}
		if(!_parse( ref m_attr_water, i_Data, "attr_water" ) ) 
		{ 
			return false; 
		}
		if(!_parse( ref m_abnr_poison, i_Data, "abnr_poison" ) ) 
		{ 
			return false; 
		}
		if(!_parse( ref m_abnr_acid, i_Data, "abnr_acid" ) ) 
		{ 
			return false; 
		}
		if(!_parse( ref m_abnr_paralysis, i_Data, "abnr_paralysis" ) ) 
		{ 
			return false; 
		}
		if(!_parse( ref m_abnr_sleep, i_Data, "abnr_sleep" ) ) 
		{ 
			return false; 
		}
		if(!_parse( ref m_abnr_chaos, i_Data, "abnr_chaos" ) ) 
		{ 
			return false; 
		}
		if(!_parse( ref m_abnr_flame, i_Data, "abnr_flame" ) ) 
		{ 
			return false; 
		}
		if(!_parse( ref m_abnr_freeze, i_Data, "abnr_freeze" ) ) 
		{ 
			return false; 
		}
		if(!_parse( ref m_abnr_exclude, i_Data, "abnr_exclude" ) ) 
		{ 
			return false; 
		}
		if(!_parse( ref m_abnr_gas, i_Data, "abnr_gas" ) ) 
		{ 
			return false; 
		}
		
		// The skill ids use the false flag, the same as model, attack_se, hit_se, attack_eff and
		// hit_eff below.
		if(!_parse( ref m_skill_id_1, i_Data, "skill_id_1", false ) ) 
		{ 
			return false; 
		}
		if(!_parse( ref m_skill_id_2, i_Data, "skill_id_2", false ) ) 
		{ 
			return false; 
		}
		if(!_parse( ref m_skill_id_3, i_Data, "skill_id_3", false ) ) 
		{ 
			return false; 
		}
		
		// description goes back to the true flag, like tank_parts_id and name.
		if(!_parse( ref m_description, i_Data, "description", true ) ) 
		{ 
			return false; 
		}
		if(!_parse( ref m_color_change, i_Data, "color_change" ) ) 
		{ 
			return false; 
		}
		if(!_parse( ref m_model, i_Data, "model", false ) ) 
		{ 
			return false; 
		}
		if(!_parse( ref m_attack_se, i_Data, "attack_se", false ) ) 
		{ 
			return false; 
		}
		if(!_parse( ref m_hit_se, i_Data, "hit_se", false ) ) 
		{ 
			return false; 
		}
		if(!_parse( ref m_attack_eff, i_Data, "attack_eff", false ) ) 
		{ 
			return false; 
		}
		if(!_parse( ref m_hit_eff, i_Data, "hit_eff", false ) ) 
		{ 
			return false; 
		}

		// Reached only when every column above has parsed, so true means the whole row was read.
		return true;
	}

	/// <summary>
	/// Writes the fields in the same order that initialize reads them and that they are declared. A
	/// change to the column set has to be made in all three places to keep the record layout in
	/// step.
	/// </summary>
	public string getCombinationData()
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		// The leading "" makes the whole + chain string concatenation, so each int is written as
		// decimal text. Under C# concatenation a null string or a null m_mt adds empty text. For
		// example, id "A1", name "Gun", type 2 and a null mt give "A1,Gun,2,...,,..." with nothing
		// between the commas at the mt position, and the record ends in ";".
		return sb.Append( "" +
			m_tank_parts_id + "," +
			m_name + "," +
			m_type + "," +
			m_kind + "," +
			m_rarity + "," +
			m_is_disposable + "," +
			m_price + "," +
			m_sale_price + "," +
			m_mt + "," +
			m_attack_target_type + "," +
			m_attack_count_min + "," +
			m_attack_count_max + "," +
			m_bullet_num_max + "," +
			m_bullet_num_max_limit + "," +
			m_sp + "," +
			m_hit + "," +
			m_offense + "," +
			m_avoidance + "," +
			m_defense + "," +
			m_speed + "," +
			m_critical + "," +
			m_perception + "," +
			m_combat + "," +
			m_operation + "," +
			m_lucky + "," +
			m_bonus_attr_1 + "," +
			m_bonus_attr_val_1 + "," +
			m_bonus_attr_2 + "," +
			m_bonus_attr_val_2 + "," +
			m_bonus_type + "," +
			m_bonus_type_val + "," +
			m_attr_normal + "," +
			m_attr_fire + "," +
			m_attr_cold + "," +
			m_attr_electric + "," +
			m_attr_lazer + "," +
			m_attr_sonic + "," +
			m_attr_air + "," +
			m_attr_water + "," +
			m_abnr_poison + "," +
			m_abnr_acid + "," +
			m_abnr_paralysis + "," +
			m_abnr_sleep + "," +
			m_abnr_chaos + "," +
			m_abnr_flame + "," +
			m_abnr_freeze + "," +
			m_abnr_exclude + "," +
			m_abnr_gas + "," +
			m_skill_id_1 + "," +
			m_skill_id_2 + "," +
			m_skill_id_3 + "," +
			m_description + "," +
			m_color_change + "," +
			m_model + "," +
			m_attack_se + "," +
			m_hit_se + "," +
			m_attack_eff + "," +
			m_hit_eff +
			";"
		).ToString();
	}
}
