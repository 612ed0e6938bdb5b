/*
 * Holds one tank shell's master-data record, which is filled from a key/value dictionary and then
 * read through get-only properties. initialize copies each column with _parse in a fixed order and
 * stops at the first one that fails. The IItemPropertyMaster members map this record onto the
 * shared item fields: item_id, icon, table_type, gold_price and mt_price. getCombinationData
 * flattens every field back into a single delimited string, in the same order that initialize
 * reads them.
 */
using System;
using System.Collections.Generic;
using System.Text;

[Serializable]
public class NR_parts_mst_tank_shell : NR_Base_parts, IItemPropertyMaster
{
    public NR_parts_mst_tank_shell()
    {
    }

    /// <summary>
    /// The shared item key is the shell id itself, so two records with the same tank_shell_id look
    /// like the same item through the interface.
    /// </summary>
    public string item_id						{	get { return tank_shell_id; } 	}
    public string icon							{	get { return MLIcon.GetTankShellIcon(); }		}
    public int table_type						{   get { return (int)MLConstantEnum.TABLE_TYPE.TANK_SHELL; }	}
    /// <summary>
    /// gold_price reports the same value as price. sale_price has no interface counterpart.
    /// </summary>
    public int gold_price						{   get { return m_price; }	}
    /// <summary>
    /// A missing mt value reads as 0 here. For example, an mt of null gives 0, and an mt of 5 gives
    /// 5.
    /// </summary>
    public int mt_price						{   get { return m_mt.HasValue ? m_mt.Value : 0; }	}

    private string		m_tank_shell_id;
    public string tank_shell_id{ get { return m_tank_shell_id; } }

    private string		m_name;
    public string name{ get { return m_name; } }

    private int			m_type;
    public int type{ get { return m_type; } }

    private int			m_kind;
    public int kind{ get { return m_kind; } }

    private int			m_rarity;
    public int rarity{ get { return m_rarity; } }

    private int			m_is_disposable;
    public int is_disposable{ get { return m_is_disposable; } }

    private int			m_price;
    public int price{ get { return m_price; } }

    private int			m_sale_price;
    public int sale_price{ get { return m_sale_price; } }

    /// <summary>
    /// This is the only nullable field, so it can stay without a value after parsing. mt_price and
    /// getCombinationData each handle that case differently.
    /// </summary>
    private Nullable<int> m_mt;
    public Nullable<int> mt { get { return m_mt; } }

    private int			m_attack_target_type;
    public int attack_target_type{ get { return m_attack_target_type; } }

    private int			m_attack_count_min;
    public int attack_count_min{ get { return m_attack_count_min; } }

    private int			m_attack_count_max;
    public int attack_count_max{ get { return m_attack_count_max; } }

    private int			m_store_use_flag;
    public int store_use_flag{ get { return m_store_use_flag; } }

    private int			m_map_use_flag;
    public int map_use_flag{ get { return m_map_use_flag; } }

    private int			m_battle_use_flag;
    public int battle_use_flag{ get { return m_battle_use_flag; } }

    private string		m_tank_shell_effect_id;
    public string tank_shell_effect_id{ get { return m_tank_shell_effect_id; } }

    private string		m_val;
    public string val{ get { return m_val; } }

    private string		m_description;
    public string description{ get { return m_description; } }

    private string		m_battle_description;
    public string battle_description{ get { return m_battle_description; } }

    private string		m_use_description;
    public string use_description{ get { return m_use_description; } }

    private string		m_model;
    public string model{ get { return m_model; } }

    private string		m_hit_se;
    public string hit_se{ get { return m_hit_se; } }

    private string		m_attack_se;
    public string attack_se{ get { return m_attack_se; } }

    private string		m_attack_eff;
    public string attack_eff{ get { return m_attack_eff; } }

    private string		m_hit_eff;
    public string hit_eff{ get { return m_hit_eff; } }

    /// <summary>
    /// Returns false at once for a null dictionary. Otherwise it runs all 25 _parse calls in
    /// declaration order and returns at the first false, so the fields after the failing column
    /// keep whatever they held before the call. On a fresh instance that means their defaults. The
    /// result is true only when every column parses.
    /// </summary>
    public override bool initialize (Dictionary<object, object> i_Data)
    { 
        if( i_Data == null ){
            return false;
        }

		if( !_parse(ref m_tank_shell_id, 							i_Data, "tank_shell_id", true) )								{	return false;   }
		if( !_parse(ref m_name, 							i_Data, "name", true) )								{	return false;   }
		if( !_parse(ref m_type, 							i_Data, "type") )								{	return false;   }
		if( !_parse(ref m_kind, 							i_Data, "kind") )								{	return false;   }
		if( !_parse(ref m_rarity, 							i_Data, "rarity") )								{	return false;   }
		if( !_parse(ref m_is_disposable, 							i_Data, "is_disposable") )								{	return false;   }
		if( !_parse(ref m_price, 							i_Data, "price") )								{	return false;   }
		if( !_parse(ref m_sale_price, 							i_Data, "sale_price") )								{	return false;   }
		// m_mt goes through the same _parse call shape as the int fields, but its target is
		// Nullable<int>.
		if( !_parse(ref m_mt, 							i_Data, "mt") )								{	return false;   }
		if( !_parse(ref m_attack_target_type, 							i_Data, "attack_target_type") )								{	return false;   }
		if( !_parse(ref m_attack_count_min, 							i_Data, "attack_count_min") )								{	return false;   }
		if( !_parse(ref m_attack_count_max, 							i_Data, "attack_count_max") )								{	return false;   }
		if( !_parse(ref m_store_use_flag, 							i_Data, "store_use_flag") )								{	return false;   }
		if( !_parse(ref m_map_use_flag, 							i_Data, "map_use_flag") )								{	return false;   }
		if( !_parse(ref m_battle_use_flag, 							i_Data, "battle_use_flag") )								{	return false;   }
		if( !_parse(ref m_tank_shell_effect_id, 							i_Data, "tank_shell_effect_id", false) )								{	return false;   }
		if( !_parse(ref m_val, 							i_Data, "val", false) )								{	return false;   }
		if( !_parse(ref m_description, 							i_Data, "description", true) )								{	return false;   }
		if( !_parse(ref m_battle_description, 							i_Data, "battle_description", false) )								{	return false;   }
		if( !_parse(ref m_use_description, 							i_Data, "use_description", false) )								{	return false;   }
		if( !_parse(ref m_model, 							i_Data, "model", false) )								{	return false;   }
		if( !_parse(ref m_hit_se, 							i_Data, "hit_se", false) )								{	return false;   }
		if( !_parse(ref m_attack_se, 							i_Data, "attack_se", false) )								{	return false;   }
		if( !_parse(ref m_attack_eff, 							i_Data, "attack_eff", false) )								{	return false;   }
		if( !_parse(ref m_hit_eff, 							i_Data, "hit_eff", false) )								{	return false;   }

        return true;
    }
	
	/// <summary>
	/// Concatenates all 25 fields in the order initialize reads them, with a comma between each
	/// pair and a semicolon at the end. A null string field, or an mt with no value, prints as
	/// nothing. For example, a null mt leaves two adjacent commas between sale_price and
	/// attack_target_type. Each record's string therefore has 24 commas and ends with a semicolon.
	/// </summary>
	public string getCombinationData()
	{
		StringBuilder tStringBuilder = new StringBuilder ();
		return tStringBuilder.Append(
			m_tank_shell_id + "," +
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
			m_store_use_flag + "," +
			m_map_use_flag + "," +
			m_battle_use_flag + "," +
			m_tank_shell_effect_id + "," +
			m_val + "," +
			m_description + "," +
			m_battle_description + "," +
			m_use_description + "," +
			m_model + "," +
			m_hit_se + "," +
			m_attack_se + "," +
			m_attack_eff + "," +
			m_hit_eff + ";"
		).ToString();
	}
}
