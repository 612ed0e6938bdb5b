/*
 * Holds one armor item owned by a player, loaded from a key-value dictionary and read through the
 * IItemPropertyUser interface. initialize must run first. It parses each field in a fixed order
 * into private storage that keeps every number and string in a transformed form and decodes it on
 * each read. Item details come from master records that are fetched lazily through
 * Global.param.master and then cached. When a porting id is set, rarity, prices, attributes,
 * ailment values and the enhanced stats come from the porting record, while name, icon, skills and
 * the other details stay on the base record. getCombinationData flattens the decoded fields into
 * one delimited line.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text;

[System.Serializable]
public class NR_parts_user_character_armor : NR_Base_parts,IItemPropertyUser
{
	//	master_data
	NR_parts_mst_character_armor m_master_data = null;
	/// <summary>
	/// Stays null while no porting id is set, because porting_master_data and GetEnhanceMstData
	/// fetch it only when that id is non-empty.
	/// </summary>
	NR_parts_mst_character_armor m_porting_master_data = null;
	//	user_data
	public NR_parts_user_character_armor()
	{
		
	}
	
	/// <summary>
	/// Fetches the base record for m_character_armor_id on first use. It fetches again whenever the
	/// cached record has a null or empty character_armor_id, so a record that came back without an
	/// id is looked up again on the next read. Otherwise it returns the same cached instance.
	/// </summary>
	public NR_parts_mst_character_armor master_data{
		get{
			if(m_master_data == null){
				m_master_data = Global.param.master.GetMstCharacterArmorData(m_character_armor_id,true);
			}else if(string.IsNullOrEmpty(m_master_data.character_armor_id)){
				m_master_data = Global.param.master.GetMstCharacterArmorData(m_character_armor_id,true);
			}
			return m_master_data;
		}
	}
	
	/// <summary>
	/// Returns null without a lookup when the porting id is null or empty. Otherwise it fetches the
	/// porting record once and reuses it until initialize clears the cache.
	/// </summary>
	public NR_parts_mst_character_armor porting_master_data{
		get{
			if(string.IsNullOrEmpty(m_porting_character_armor_id) == true){
				return null;
			}
			if(m_porting_master_data == null){
				m_porting_master_data = Global.param.master.GetMstCharacterArmorData(m_porting_character_armor_id,true);
			}
			return m_porting_master_data;
		}
	}
		
	/// <summary>
	/// Chooses the record that supplies the values affected by porting: the base record when there
	/// is no porting id, else the porting record. For example, with the porting id empty, rarity
	/// reads the base record's rarity; with it set, rarity reads the porting record's rarity while
	/// name still reads the base record. Unlike master_data, the base branch here fetches only when
	/// the cache is null.
	/// </summary>
	NR_parts_mst_character_armor GetEnhanceMstData(){
		if(string.IsNullOrEmpty(m_porting_character_armor_id) == true){
			if(m_master_data == null){
				m_master_data = Global.param.master.GetMstCharacterArmorData(m_character_armor_id,true);
			}
			return m_master_data;
		}
		
		if(m_porting_master_data == null){
			m_porting_master_data = Global.param.master.GetMstCharacterArmorData(m_porting_character_armor_id,true);
		}
		return m_porting_master_data;
	}
	
	/// <summary>
	/// Members that read master_data always use the base record, even when a porting id is set.
	/// </summary>
	public string item_id{get{return master_data.character_armor_id;}}
	public string name{get{return master_data.name;}}
	public int type{get{return master_data.type;}}
	public int kind{get{return master_data.kind;}}
	/// <summary>
	/// rarity, gold_price and sale_price follow the porting record when one is set; mt_price does
	/// not.
	/// </summary>
	public int rarity{get{return GetEnhanceMstData().rarity;}}
	public int is_disposable{get{return master_data.is_disposable;}}
	public int gold_price{get{return GetEnhanceMstData().price;}}
	public int mt_price{get{return master_data.mt_price;}}
	public int sale_price{get{return GetEnhanceMstData().sale_price;}}
	public int table_type{get{return master_data.table_type;}}
	public string icon{get{return master_data.icon;}}
	public string condition_class{get{return master_data.condition_class;}}
	public int condition_gender{get{return master_data.condition_gender;}}
	/// <summary>
	/// Each combat stat passes the chosen record's base value and the current enhance_num to
	/// MLCalculateUtil.GetEnhanceParam. The per-item add_ fields further down are kept separately
	/// and are not added into these results.
	/// </summary>
	public int hp{get{return MLCalculateUtil.GetEnhanceParam(GetEnhanceMstData().hp,m_enhance_num);}}
	public int hit{get{return MLCalculateUtil.GetEnhanceParam(GetEnhanceMstData().hit,m_enhance_num);}}
	public int offense{get{return MLCalculateUtil.GetEnhanceParam(GetEnhanceMstData().offense,m_enhance_num);}}
	public int avoidance{get{return MLCalculateUtil.GetEnhanceParam(GetEnhanceMstData().avoidance,m_enhance_num);}}
	public int defense{get{return MLCalculateUtil.GetEnhanceParam(GetEnhanceMstData().defense,m_enhance_num);}}
	public int speed{get{return MLCalculateUtil.GetEnhanceParam(GetEnhanceMstData().speed,m_enhance_num);}}
	public int critical{get{return MLCalculateUtil.GetEnhanceParam(GetEnhanceMstData().critical,m_enhance_num);}}
	public int perception{get{return MLCalculateUtil.GetEnhanceParam(GetEnhanceMstData().perception,m_enhance_num);}}
	public int combat{get{return MLCalculateUtil.GetEnhanceParam(GetEnhanceMstData().combat,m_enhance_num);}}
	public int operation{get{return MLCalculateUtil.GetEnhanceParam(GetEnhanceMstData().operation,m_enhance_num);}}
	public int lucky{get{return MLCalculateUtil.GetEnhanceParam(GetEnhanceMstData().lucky,m_enhance_num);}}
	/// <summary>
	/// Elemental attribute and ailment values come from the chosen record without any enhance
	/// adjustment.
	/// </summary>
	public int attr_normal{get{return GetEnhanceMstData().attr_normal;}}
	public int attr_fire{get{return GetEnhanceMstData().attr_fire;}}
	public int attr_cold{get{return GetEnhanceMstData().attr_cold;}}
	public int attr_electric{get{return GetEnhanceMstData().attr_electric;}}
	public int attr_lazer{get{return GetEnhanceMstData().attr_lazer;}}
	public int attr_sonic{get{return GetEnhanceMstData().attr_sonic;}}
	public int attr_air{get{return GetEnhanceMstData().attr_air;}}
	public int attr_water{get{return GetEnhanceMstData().attr_water;}}
	public int abnr_poison{get{return GetEnhanceMstData().abnr_poison;}}
	public int abnr_acid{get{return GetEnhanceMstData().abnr_acid;}}
	public int abnr_paralysis{get{return GetEnhanceMstData().abnr_paralysis;}}
	public int abnr_sleep{get{return GetEnhanceMstData().abnr_sleep;}}
	public int abnr_chaos{get{return GetEnhanceMstData().abnr_chaos;}}
	public int abnr_flame{get{return GetEnhanceMstData().abnr_flame;}}
	public int abnr_freeze{get{return GetEnhanceMstData().abnr_freeze;}}
	public int abnr_exclude{get{return GetEnhanceMstData().abnr_exclude;}}
	public int abnr_gas{get{return GetEnhanceMstData().abnr_gas;}}
	/// <summary>
	/// Skill ids and the description stay on the base record, like item_id and name above.
	/// </summary>
	public string skill_id_1{get{return master_data.skill_id_1;}}
	public string skill_id_2{get{return master_data.skill_id_2;}}
	public string skill_id_3{get{return master_data.skill_id_3;}}
	public string description{get{return master_data.description;}}
	/// <summary>
	/// Exposes the base record through the interface, even when a porting record drives the stats.
	/// </summary>
	public IItemPropertyMaster property_master {
		get{
			return master_data;
		}
	}
	/// <summary>
	/// Each instance counts as one item, and the per-armor id also serves as the generic item id.
	/// </summary>
	public int num{get{return 1;}}
	public long user_item_id{get{return user_character_armor_id;}}
	
	
	
	
	//user_character_armor_id
	//NOT NULL
	long m_enc_user_character_armor_id;
	/// <summary>
	/// The stored value is the constant XORed with the complement of the real id. The getter undoes
	/// both steps in reverse, so setting a value and reading it back returns it unchanged.
	/// </summary>
	long dec_user_character_armor_id {
		get{ return ~(1163067557L ^ m_enc_user_character_armor_id);}
		set{ m_enc_user_character_armor_id = 1163067557L ^ ~value;}
	}
	/// <summary>
	/// Private alias that initialize uses. Both it and the public read-only property below go
	/// through the decoding property rather than reading the stored field.
	/// </summary>
	long m_user_character_armor_id {
		get { return dec_user_character_armor_id; }
		set { dec_user_character_armor_id = value; }
	}
	public long user_character_armor_id {
		get{ return dec_user_character_armor_id;}
	}
	//user_id
	//NOT NULL
	long m_enc_user_id;
	/// <summary>
	/// XOR with a fixed constant is its own inverse, so one expression both encodes and decodes.
	/// </summary>
	long dec_user_id {
		get{ return 1733057642L ^ m_enc_user_id;}
		set{ m_enc_user_id = 1733057642L ^ value;}
	}
	long m_user_id {
		get { return dec_user_id; }
		set { dec_user_id = value; }
	}
	public long user_id {
		get{ return dec_user_id;}
	}
	//user_character_id
	long? m_enc_user_character_id;
	/// <summary>
	/// A null id stays null in storage. Only a present value is transformed, using the same
	/// complement-and-XOR steps as user_character_armor_id.
	/// </summary>
	long? dec_user_character_id {
		get{return m_enc_user_character_id == null ? (long?)null : ~(-772431424L ^ m_enc_user_character_id.Value);}
		set{m_enc_user_character_id = value == null ? (long?)null : (-772431424L ^ ~value.Value);}
	}
	long? m_user_character_id {
		get { return dec_user_character_id; }
		set { dec_user_character_id = value; }
	}
	public long? user_character_id {
		get{return dec_user_character_id;}
	}
	//character_armor_id
	//NOT NULL
	string m_enc_character_armor_id;
	string dec_character_armor_id {
		// Strings are kept as Base64 text of their UTF-8 bytes and decoded on each read, so every
		// access builds a new string; null passes through unchanged. For example, setting "ab"
		// stores "YWI=", and reading returns "ab".
		get{return m_enc_character_armor_id == null ? null : System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(m_enc_character_armor_id));}
		set{m_enc_character_armor_id = value == null ? null : System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value));}
	}
	string m_character_armor_id {
		get { return dec_character_armor_id; }
		set { dec_character_armor_id = value; }
	}
	public string character_armor_id {
		get{return dec_character_armor_id;}
	}
	//porting_character_armor_id
	string m_enc_porting_character_armor_id;
	/// <summary>
	/// Same Base64 storage. A null or empty decoded value here is what makes GetEnhanceMstData and
	/// porting_master_data fall back to the base record or to null.
	/// </summary>
	string dec_porting_character_armor_id {
		get{return m_enc_porting_character_armor_id == null ? null : System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(m_enc_porting_character_armor_id));}
		set{m_enc_porting_character_armor_id = value == null ? null : System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value));}
	}
	string m_porting_character_armor_id {
		get { return dec_porting_character_armor_id; }
		set { dec_porting_character_armor_id = value; }
	}
	public string porting_character_armor_id {
		get{return dec_porting_character_armor_id;}
	}
	//porting_count
	//NOT NULL
	int m_enc_porting_count = -39016202;
	int dec_porting_count {
		get{ return ~(39016201 ^ m_enc_porting_count);}
		set{ m_enc_porting_count = 39016201 ^ ~value;}
	}
	int m_porting_count {
		get { return dec_porting_count; }
		set { dec_porting_count = value; }
	}
	public int porting_count {
		get{ return dec_porting_count;}
	}
	//helper_user_id
	//NOT NULL
	long m_enc_helper_user_id = -1L;
	long dec_helper_user_id {
		get{ return ~m_enc_helper_user_id;}
		set{ m_enc_helper_user_id = ~value;}
	}
	long m_helper_user_id {
		get { return dec_helper_user_id; }
		set { dec_helper_user_id = value; }
	}
	public long helper_user_id {
		get{ return dec_helper_user_id;}
	}
	//enhance_num
	//NOT NULL
	int m_enc_enhance_num;
	int dec_enhance_num {
		get{ return ~m_enc_enhance_num;}
		set{ m_enc_enhance_num = ~value;}
	}
	int m_enhance_num {
		get { return dec_enhance_num; }
		set { dec_enhance_num = value; }
	}
	public int enhance_num {
		get{ return dec_enhance_num;}
	}
	//skill_level
	//NOT NULL
	int m_enc_skill_level;
	int dec_skill_level {
		get{ return -2012233658 ^ m_enc_skill_level;}
		set{ m_enc_skill_level = -2012233658 ^ value;}
	}
	int m_skill_level {
		get { return dec_skill_level; }
		set { dec_skill_level = value; }
	}
	public int skill_level {
		get{ return dec_skill_level;}
	}
	//is_protect
	//NOT NULL
	int m_enc_is_protect = -1;
	int dec_is_protect {
		get{return ~m_enc_is_protect;}
		set{m_enc_is_protect = ~value;}
	}
	int m_is_protect {
		get { return dec_is_protect; }
		set { dec_is_protect = value; }
	}
	public int is_protect {
		get{return dec_is_protect;}
	}
	//add_hit
	//NOT NULL
	int m_enc_add_hit = -1719107666;
	int dec_add_hit {
		get{ return -1719107666 ^ m_enc_add_hit;}
		set{ m_enc_add_hit = -1719107666 ^ value;}
	}
	int m_add_hit {
		get { return dec_add_hit; }
		set { dec_add_hit = value; }
	}
	public int add_hit {
		get{ return dec_add_hit;}
	}
	//add_offense
	//NOT NULL
	int m_enc_add_offense = 530019852;
	int dec_add_offense {
		get{ return ~(-530019853 ^ m_enc_add_offense);}
		set{ m_enc_add_offense = -530019853 ^ ~value;}
	}
	int m_add_offense {
		get { return dec_add_offense; }
		set { dec_add_offense = value; }
	}
	public int add_offense {
		get{ return dec_add_offense;}
	}
	//add_avoidance
	//NOT NULL
	int m_enc_add_avoidance = 1702785559;
	int dec_add_avoidance {
		get{return 1702785559 ^ m_enc_add_avoidance;}
		set{m_enc_add_avoidance = 1702785559 ^ value;}
	}
	int m_add_avoidance {
		get { return dec_add_avoidance; }
		set { dec_add_avoidance = value; }
	}
	public int add_avoidance {
		get{return dec_add_avoidance;}
	}
	//add_defense
	//NOT NULL
	int m_enc_add_defense = 958612352;
	int dec_add_defense {
		get{ return 958612352 ^ m_enc_add_defense;}
		set{ m_enc_add_defense = 958612352 ^ value;}
	}
	int m_add_defense {
		get { return dec_add_defense; }
		set { dec_add_defense = value; }
	}
	public int add_defense {
		get{ return dec_add_defense;}
	}
	//add_speed
	//NOT NULL
	int m_enc_add_speed = -1;
	int dec_add_speed {
		get{ return ~m_enc_add_speed;}
		set{ m_enc_add_speed = ~value;}
	}
	int m_add_speed {
		get { return dec_add_speed; }
		set { dec_add_speed = value; }
	}
	public int add_speed {
		get{ return dec_add_speed;}
	}
	//add_hp
	//NOT NULL
	int m_enc_add_hp = 1625568558;
	int dec_add_hp {
		get{ return 1625568558 ^ m_enc_add_hp;}
		set{ m_enc_add_hp = 1625568558 ^ value;}
	}
	int m_add_hp {
		get { return dec_add_hp; }
		set { dec_add_hp = value; }
	}
	public int add_hp {
		get{ return dec_add_hp;}
	}
	
	
	/// <summary>
	/// Loads every field from i_Data in a fixed order. It returns false at once for a null
	/// dictionary, or at the first field that _parse rejects. Fields parsed before a failure have
	/// already been written, so a false result can leave the object partly updated. Each local
	/// starts from the current decoded value, is passed by ref, and is written back only after
	/// _parse returns true.
	/// </summary>
	public override bool initialize(Dictionary<System.Object,System.Object> i_Data)
	{
		if(i_Data == null){
			return false;
		}
		//user_character_armor_id
		//NOT NULL
		long m_ULong_1 = m_user_character_armor_id;
		if(_parse(ref m_ULong_1,i_Data,"user_character_armor_id")==false){
			return false;
		}
		m_user_character_armor_id = m_ULong_1;
		//user_id
		//NOT NULL
		long m_ULong_2 = m_user_id;
		if(_parse(ref m_ULong_2,i_Data,"user_id")==false){
			return false;
		}
		m_user_id = m_ULong_2;
		//user_character_id
		long? m_Int64_N_3 = m_user_character_id;
		if(_parse(ref m_Int64_N_3,i_Data,"user_character_id")==false){
			return false;
		}
		m_user_character_id = m_Int64_N_3;
		//character_armor_id
		//NOT NULL
		string m_String_4 = m_character_armor_id;
		// The string overload of _parse takes an extra flag: true for this field, marked NOT NULL,
		// and false for the porting id below.
		if(_parse(ref m_String_4,i_Data,"character_armor_id",true)==false){
			return false;
		}
		m_character_armor_id = m_String_4;
		//porting_character_armor_id
		string m_String_5 = m_porting_character_armor_id;
		if(_parse(ref m_String_5,i_Data,"porting_character_armor_id",false)==false){
			return false;
		}
		// Setting the porting id clears a porting record that is already cached, so
		// lookups use the record for the new id.
		m_porting_character_armor_id = m_String_5;
		m_porting_master_data = null;
		//porting_count
		//NOT NULL
		int m_Int32_6 = m_porting_count;
		if(_parse(ref m_Int32_6,i_Data,"porting_count")==false){
			return false;
		}
		m_porting_count = m_Int32_6;
		//helper_user_id
		//NOT NULL
		long m_ULong_7 = m_helper_user_id;
		if(_parse(ref m_ULong_7,i_Data,"helper_user_id")==false){
			return false;
		}
		m_helper_user_id = m_ULong_7;
		//enhance_num
		//NOT NULL
		int m_Int32_8 = m_enhance_num;
		if(_parse(ref m_Int32_8,i_Data,"enhance_num")==false){
			return false;
		}
		m_enhance_num = m_Int32_8;
		//skill_level
		//NOT NULL
		int m_Int32_9 = m_skill_level;
		if(_parse(ref m_Int32_9,i_Data,"skill_level")==false){
			return false;
		}
		m_skill_level = m_Int32_9;
		//is_protect
		//NOT NULL
		int m_Int32_10 = m_is_protect;
		if(_parse(ref m_Int32_10,i_Data,"is_protect")==false){
			return false;
		}
		m_is_protect = m_Int32_10;
		//add_hit
		//NOT NULL
		int m_Int32_11 = m_add_hit;
		if(_parse(ref m_Int32_11,i_Data,"add_hit")==false){
			return false;
		}
		m_add_hit = m_Int32_11;
		//add_offense
		//NOT NULL
		int m_Int32_12 = m_add_offense;
		if(_parse(ref m_Int32_12,i_Data,"add_offense")==false){
			return false;
		}
		m_add_offense = m_Int32_12;
		//add_avoidance
		//NOT NULL
		int m_Int32_13 = m_add_avoidance;
		if(_parse(ref m_Int32_13,i_Data,"add_avoidance")==false){
			return false;
		}
		m_add_avoidance = m_Int32_13;
		//add_defense
		//NOT NULL
		int m_Int32_14 = m_add_defense;
		if(_parse(ref m_Int32_14,i_Data,"add_defense")==false){
			return false;
		}
		m_add_defense = m_Int32_14;
		//add_speed
		//NOT NULL
		int m_Int32_15 = m_add_speed;
		if(_parse(ref m_Int32_15,i_Data,"add_speed")==false){
			return false;
		}
		m_add_speed = m_Int32_15;
		//add_hp
		//NOT NULL
		int m_Int32_16 = m_add_hp;
		if(_parse(ref m_Int32_16,i_Data,"add_hp")==false){
			return false;
		}
		m_add_hp = m_Int32_16;
		// Reached only after all sixteen fields have parsed.
		return true;
	}
	//リストにしたときのString出力
	public string getCombinationData()
	{		StringBuilder sb = new StringBuilder ();
		// Fields are written in the same order initialize reads them, separated by commas and
		// ended by a semicolon. A null user_character_id or porting_character_armor_id appends
		// nothing and leaves an empty field. For example, a record with no character and no
		// porting id begins 12,34,,A01,,0, and so on.
		sb.Append (user_character_armor_id);
		sb.Append (",");
		sb.Append (user_id);
		sb.Append (",");
		sb.Append (user_character_id);
		sb.Append (",");
		sb.Append (character_armor_id);
		sb.Append (",");
		sb.Append (porting_character_armor_id);
		sb.Append (",");
		sb.Append (porting_count);
		sb.Append (",");
		sb.Append (helper_user_id);
		sb.Append (",");
		sb.Append (enhance_num);
		sb.Append (",");
		sb.Append (skill_level);
		sb.Append (",");
		sb.Append (is_protect);
		sb.Append (",");
		sb.Append (add_hit);
		sb.Append (",");
		sb.Append (add_offense);
		sb.Append (",");
		sb.Append (add_avoidance);
		sb.Append (",");
		sb.Append (add_defense);
		sb.Append (",");
		sb.Append (add_speed);
		sb.Append (",");
		sb.Append (add_hp);
		sb.Append (";");
		return sb.ToString ();
	}
}
