/*
 * Holds one master record for a tank "other" item, filled from a key/value dictionary and read
 * back through getters and an IItemPropertyMaster view. initialize reads each column through
 * _parse in a fixed order and stops at the first failure. Columns read before the failing one keep
 * their new values, and later ones keep whatever they held before. getCombinationData joins the
 * stored fields, in the same order, into one comma-separated record. The getters and the joined
 * string reflect the data only after initialize has run.
 */
using System.Collections.Generic;
[System.Serializable]
public class NR_parts_mst_tank_other : NR_Base_parts, IItemPropertyMaster
{
	// GUI

	public string item_id{get{ return this.tank_other_id;}}
	/// <summary>
	/// The icon comes from MLIcon.GetTankOtherIcon() with no arguments, so it does not depend on
	/// any field of this record.
	/// </summary>
	public string icon { get { return MLIcon.GetTankOtherIcon(); } }
	/// <summary>
	/// Constant 6 for every instance, whatever data was parsed.
	/// </summary>
	public int table_type { get { return 6; } }
	/// <summary>
	/// Reads the same field as price, so gold_price and price always match.
	/// </summary>
	public int gold_price { get { return this.m_price; } }
	/// <summary>
	/// Turns a missing MT value into 0 while mt keeps the null: null gives 0, and 5 gives 5.
	/// </summary>
	public int mt_price { get { return this.m_mt ?? 0; } }

	// give_tro.tank_other_id
	private string m_tank_other_id{get;set;}
	public string tank_other_id { get { return this.m_tank_other_id; } }

	// 名称
	private string m_name{get;set;}
	public string name { get { return this.m_name; } }

	// タイプ
	private int m_type{get;set;}
	public int type { get { return this.m_type; } }

	// 種類
	private int m_kind{get;set;}
	public int kind { get { return this.m_kind; } }

	private int m_rarity{get;set;}
	public int rarity { get { return this.m_rarity; } }

	// 使い捨てフラグ
	private int m_is_disposable{get;set;}
	public int is_disposable { get { return this.m_is_disposable; } }

	// 価格
	private int m_price{get;set;}
	public int price { get { return this.m_price; } }

	// 売却価格
	private int m_sale_price{get;set;}
	public int sale_price { get { return this.m_sale_price; } }

	// MT価格
	private int? m_mt{get;set;}
	public int? mt { get { return this.m_mt; } }

	// 攻撃対象
	private int m_attack_target_type{get;set;}
	public int attack_target_type { get { return this.m_attack_target_type; } }

	// 攻撃回数(下限)
	private int m_attack_count_min{get;set;}
	public int attack_count_min { get { return this.m_attack_count_min; } }

	// 攻撃回数( ☆8 )
	private int m_attack_count_max{get;set;}
	public int attack_count_max { get { return this.m_attack_count_max; } }

	// 使用可否フラグ( アウトポスト )
	private int m_store_use_flag{get;set;}
	public int store_use_flag { get { return this.m_store_use_flag; } }

	// 使用可否フラグ( マップ )
	private int m_map_use_flag{get;set;}
	public int map_use_flag { get { return this.m_map_use_flag; } }

	// 使用可否フラグ( バトル )
	private int m_battle_use_flag{get;set;}
	public int battle_use_flag { get { return this.m_battle_use_flag; } }

	// mst_tank_other_effect.tank_other_effect_id
	private string m_tank_other_effect_id{get;set;}
	public string tank_other_effect_id { get { return this.m_tank_other_effect_id; } }

	// mst_tank_other.tank_other_effect_id に対する回復量
	private string m_val{get;set;}
	public string val { get { return this.m_val; } }

	// 説明文(増減量表記無し)
	private string m_description{get;set;}
	public string description { get { return this.m_description; } }

	// 戦闘中説明文
	private string m_battle_description{get;set;}
	public string battle_description { get { return this.m_battle_description; } }

	// 効果説明文
	private string m_use_description{get;set;}
	public string use_description { get { return this.m_use_description; } }

	// モデルファイル
	private string m_model{get;set;}
	public string model { get { return this.m_model; } }

	// 有効. 自動で使用させるフラグ.
	private int m_override_type{get;set;}
	public int override_type { get { return this.m_override_type; } }

	// 初期化
	public override bool initialize ( Dictionary< object , object > i_Data )
	{
		// A null dictionary fails before any field is touched, so the object keeps its previous
		// state.
		if( i_Data == null )
		{
			return false;
		}

		// Each column is copied into a local, passed by ref to _parse, and written back only when
		// _parse returns true, so a failed parse never reaches the field.
		string tank_other_id_value = this.m_tank_other_id;
		// String columns pass a fourth argument to _parse: true for tank_other_id, name and
		// description, false for the rest. Int columns use the overload without it.
		if(!_parse( ref tank_other_id_value , i_Data , "tank_other_id" , true))  {return false;}				// give_tro.tank_other_id
		this.m_tank_other_id = tank_other_id_value;

		string name_value = this.m_name;
		if(!_parse( ref name_value , i_Data , "name" , true))  {return false;}								// 名称
		this.m_name = name_value;
		int type_value = this.m_type;
		if(!_parse( ref type_value , i_Data , "type"))  {return false;}								// タイプ
		this.m_type = type_value;
		int kind_value = this.m_kind;
		if(!_parse( ref kind_value , i_Data , "kind"))  {return false;}								// 種類
		this.m_kind = kind_value;
		int rarity_value = this.m_rarity;
		if(!_parse( ref rarity_value , i_Data , "rarity"))  {return false;}
		this.m_rarity = rarity_value;
		int is_disposable_value = this.m_is_disposable;
		if(!_parse( ref is_disposable_value , i_Data , "is_disposable"))  {return false;}		// 使い捨てフラグ
		this.m_is_disposable = is_disposable_value;
		int price_value = this.m_price;
		if(!_parse( ref price_value , i_Data , "price"))  {return false;}								// 価格
		this.m_price = price_value;
		int sale_price_value = this.m_sale_price;
		if(!_parse( ref sale_price_value , i_Data , "sale_price"))  {return false;}				// 売却価格
		this.m_sale_price = sale_price_value;
		// Uses the int? overload, so the local may stay null and be stored as null in m_mt.
		int? mt_value = this.m_mt;
		if(!_parse( ref mt_value , i_Data , "mt"))  {return false;}											// MT価格
		this.m_mt = mt_value;

		int attack_target_type_value = this.m_attack_target_type;
		if(!_parse( ref attack_target_type_value , i_Data , "attack_target_type"))  {return false;}	// 攻撃対象
		this.m_attack_target_type = attack_target_type_value;
		int attack_count_min_value = this.m_attack_count_min;
		if(!_parse( ref attack_count_min_value , i_Data , "attack_count_min"))  {return false;}		// 攻撃回数(下限)
		this.m_attack_count_min = attack_count_min_value;
		int attack_count_max_value = this.m_attack_count_max;
		if(!_parse( ref attack_count_max_value , i_Data , "attack_count_max"))  {return false;}		// 攻撃回数( ☆8 )
		this.m_attack_count_max = attack_count_max_value;

		int store_use_flag_value = this.m_store_use_flag;
		if(!_parse( ref store_use_flag_value , i_Data , "store_use_flag"))  {return false;}			// 使用可否フラグ( アウトポスト )
		this.m_store_use_flag = store_use_flag_value;
		int map_use_flag_value = this.m_map_use_flag;
		if(!_parse( ref map_use_flag_value , i_Data , "map_use_flag"))  {return false;}				// 使用可否フラグ( マップ )
		this.m_map_use_flag = map_use_flag_value;
		int battle_use_flag_value = this.m_battle_use_flag;
		if(!_parse( ref battle_use_flag_value , i_Data , "battle_use_flag"))  {return false;}		// 使用可否フラグ( バトル )
		this.m_battle_use_flag = battle_use_flag_value;

		string tank_other_effect_id_value = this.m_tank_other_effect_id;
		// From here on every string column passes false as the fourth argument, except
		// description.
		if(!_parse( ref tank_other_effect_id_value , i_Data , "tank_other_effect_id" , false))  {return false;}			// mst_tank_other_effect.tank_other_effect_id
		this.m_tank_other_effect_id = tank_other_effect_id_value;
		string val_value = this.m_val;
		if(!_parse( ref val_value , i_Data , "val" , false))  {return false;}													// mst_tank_other.tank_other_effect_id に対する回復量
		this.m_val = val_value;

		string description_value = this.m_description;
		if(!_parse( ref description_value , i_Data , "description" , true))  {return false;}			// 説明文(増減量表記無し)
		this.m_description = description_value;
		string battle_description_value = this.m_battle_description;
		if(!_parse( ref battle_description_value , i_Data , "battle_description" , false))  {return false;}	// 戦闘中説明文
		this.m_battle_description = battle_description_value;
		string use_description_value = this.m_use_description;
		if(!_parse( ref use_description_value , i_Data , "use_description" , false))  {return false;}			// 効果説明文
		this.m_use_description = use_description_value;
		string model_value = this.m_model;
		if(!_parse( ref model_value , i_Data , "model" , false))  {return false;}
		this.m_model = model_value;

		int override_type_value = this.m_override_type;
		// override_type is the last of the 22 columns, so a failure here leaves all 21 earlier
		// fields already updated.
		if(!_parse( ref override_type_value , i_Data , "override_type"))  {return false;}
		this.m_override_type = override_type_value;

		// Reached only after all 22 columns have parsed and been stored.
		return true;
	}

	// 結合した文字列を返す.
	public string getCombinationData()
	{
		// Concatenation turns null strings and a null m_mt into empty text. For example, a record
		// with no MT value shows two adjacent commas between sale_price and attack_target_type.
		System.Text.StringBuilder output = new System.Text.StringBuilder ();
		// The field order must stay in step with initialize for anything that reads the record by
		// position.
		output.Append (
			this.m_tank_other_id +","+
			this.m_name +","+
			this.m_type +","+
			this.m_kind +","+
			this.m_rarity +","+
			this.m_is_disposable +","+
			this.m_price +","+
			this.m_sale_price +","+
			this.m_mt +","+
			this.m_attack_target_type +","+
			this.m_attack_count_min +","+
			this.m_attack_count_max +","+
			this.m_store_use_flag +","+
			this.m_map_use_flag +","+
			this.m_battle_use_flag +","+
			this.m_tank_other_effect_id +","+
			this.m_val +","+
			this.m_description +","+
			this.m_battle_description +","+
			this.m_use_description +","+
			this.m_model +","+
			this.m_override_type +
			";"
		);
		// The result holds 22 values separated by 21 commas and ends with a semicolon, so several
		// records can be appended one after another.
		return output.ToString();
	}
}
