/*
 * Holds one user-and-character summary record. initialize fills it from a keyed object dictionary,
 * and getCombinationData turns it back into one comma-separated line. Every value is kept only in
 * a transformed form: numbers are XORed with a per-field constant, bit-inverted, or both, and
 * strings are stored as Base64 of their UTF-8 bytes. Each value has three layers: a private
 * unmasked_ property that applies and reverses the transform, a private m_ alias that initialize
 * reads and writes through, and a public read-only getter. Only initialize writes the fields, so
 * the getters return parsed data only after it has run and succeeded.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

[System.Serializable]
public class NR_parts_user_summary : NR_Base_parts
{
	/// <summary>
	/// Each masked_ field holds the stored form of one value and is touched only through its
	/// matching unmasked_ property. If a key or transform is edited, the get and set of that
	/// property must change together, or stored values stop reading back.
	/// </summary>
	private long masked_user_id;
	private string masked_user_name;
	private long masked_player_id;
	private string masked_login_date;
	private int masked_hr;
	private string masked_title_id;
	private string masked_comment;
	private string masked_appeal_comment;
	private string masked_file_name;
	private long masked_user_character_id;
	private string masked_character_name;
	private int masked_character_class;
	private int masked_level;
	private int masked_lp;
	private int masked_hp;
	private int masked_hp_max;
	private int masked_hit;
	private int masked_offense;
	private int masked_avoidance;
	private int masked_defense;
	private int masked_speed;
	private int masked_perception;
	private int masked_combat;
	private int masked_operation;
	private int masked_lucky;
	/// <summary>
	/// This field starts equal to its own XOR key, so unmasked_sort_param_state reads 0 before
	/// initialize runs: -972129815 ^ -972129815 = 0. The other fields start at 0 in storage, so a
	/// bare-XOR field first reads as its key and an inverted field first reads as -1.
	/// </summary>
	private int masked_sort_param_state = -972129815;
	public NR_parts_user_summary()
	{
	}
	/// <summary>
	/// This is pure bit inversion: set stores ~value and get inverts it again. A user_id of 5 is
	/// kept as -6 and reads back as 5.
	/// </summary>
	private long unmasked_user_id
	{
		get { return ~masked_user_id; }
		set { masked_user_id = ~value; }
	}
	/// <summary>
	/// The m_ aliases only forward to the unmasked_ property. initialize copies each value out and
	/// back through them, so every write goes through the transform.
	/// </summary>
	private long m_user_id
	{
		get { return unmasked_user_id; }
		set { unmasked_user_id = value; }
	}
	/// <summary>
	/// The public getters have no setters, so after construction only initialize can change the
	/// record.
	/// </summary>
	public long user_id
	{
		get { return unmasked_user_id; }
	}
	private string unmasked_user_name
	{
		// null stays null in both directions. Any other text is stored as Base64 of its UTF-8
		// bytes and decoded on every read, so "ab" is stored as "YWI=" and comes back as "ab".
		get { return masked_user_name != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(masked_user_name)) : null; }
		set { masked_user_name = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_user_name
	{
		get { return unmasked_user_name; }
		set { unmasked_user_name = value; }
	}
	public string user_name
	{
		get { return unmasked_user_name; }
	}
	private long unmasked_player_id
	{
		// The same constant is XORed in set and in get, which undoes itself because (k ^ v) ^ k =
		// v. Any 64-bit value round-trips unchanged.
		get { return 1312523527L ^ masked_player_id; }
		set { masked_player_id = 1312523527L ^ value; }
	}
	private long m_player_id
	{
		get { return unmasked_player_id; }
		set { unmasked_player_id = value; }
	}
	public long player_id
	{
		get { return unmasked_player_id; }
	}
	private string unmasked_login_date
	{
		get { return masked_login_date != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(masked_login_date)) : null; }
		set { masked_login_date = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_login_date
	{
		get { return unmasked_login_date; }
		set { unmasked_login_date = value; }
	}
	public string login_date
	{
		get { return unmasked_login_date; }
	}
	private int unmasked_hr
	{
		get { return -1204259141 ^ masked_hr; }
		set { masked_hr = -1204259141 ^ value; }
	}
	private int m_hr
	{
		get { return unmasked_hr; }
		set { unmasked_hr = value; }
	}
	public int hr
	{
		get { return unmasked_hr; }
	}
	private string unmasked_title_id
	{
		get { return masked_title_id != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(masked_title_id)) : null; }
		set { masked_title_id = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_title_id
	{
		get { return unmasked_title_id; }
		set { unmasked_title_id = value; }
	}
	public string title_id
	{
		get { return unmasked_title_id; }
	}
	private string unmasked_comment
	{
		get { return masked_comment != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(masked_comment)) : null; }
		set { masked_comment = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_comment
	{
		get { return unmasked_comment; }
		set { unmasked_comment = value; }
	}
	public string comment
	{
		get { return unmasked_comment; }
	}
	private string unmasked_appeal_comment
	{
		get { return masked_appeal_comment != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(masked_appeal_comment)) : null; }
		set { masked_appeal_comment = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_appeal_comment
	{
		get { return unmasked_appeal_comment; }
		set { unmasked_appeal_comment = value; }
	}
	public string appeal_comment
	{
		get { return unmasked_appeal_comment; }
	}
	private string unmasked_file_name
	{
		get { return masked_file_name != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(masked_file_name)) : null; }
		set { masked_file_name = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_file_name
	{
		get { return unmasked_file_name; }
		set { unmasked_file_name = value; }
	}
	public string file_name
	{
		get { return unmasked_file_name; }
	}
	private long unmasked_user_character_id
	{
		get { return -576242201L ^ masked_user_character_id; }
		set { masked_user_character_id = -576242201L ^ value; }
	}
	private long m_user_character_id
	{
		get { return unmasked_user_character_id; }
		set { unmasked_user_character_id = value; }
	}
	public long user_character_id
	{
		get { return unmasked_user_character_id; }
	}
	private string unmasked_character_name
	{
		get { return masked_character_name != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(masked_character_name)) : null; }
		set { masked_character_name = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null; }
	}
	private string m_character_name
	{
		get { return unmasked_character_name; }
		set { unmasked_character_name = value; }
	}
	public string character_name
	{
		get { return unmasked_character_name; }
	}
	private int unmasked_character_class
	{
		// This combines both transforms: set stores k ^ ~value, and get returns ~(k ^ stored). For
		// a value of 3, ~3 = -4 is XORed with the key when stored; reading XORs the key back out
		// to -4 and inverts it to 3.
		get { return ~(1760463463 ^ masked_character_class); }
		set { masked_character_class = 1760463463 ^ ~value; }
	}
	private int m_character_class
	{
		get { return unmasked_character_class; }
		set { unmasked_character_class = value; }
	}
	public int character_class
	{
		get { return unmasked_character_class; }
	}
	private int unmasked_level
	{
		get { return -104338768 ^ masked_level; }
		set { masked_level = -104338768 ^ value; }
	}
	private int m_level
	{
		get { return unmasked_level; }
		set { unmasked_level = value; }
	}
	public int level
	{
		get { return unmasked_level; }
	}
	private int unmasked_lp
	{
		get { return ~masked_lp; }
		set { masked_lp = ~value; }
	}
	private int m_lp
	{
		get { return unmasked_lp; }
		set { unmasked_lp = value; }
	}
	public int lp
	{
		get { return unmasked_lp; }
	}
	private int unmasked_hp
	{
		get { return ~masked_hp; }
		set { masked_hp = ~value; }
	}
	private int m_hp
	{
		get { return unmasked_hp; }
		set { unmasked_hp = value; }
	}
	public int hp
	{
		get { return unmasked_hp; }
	}
	/// <summary>
	/// This key is the same constant that masked_sort_param_state is initialised with, which is
	/// what gives the 0 default.
	/// </summary>
	private int unmasked_sort_param_state
	{
		get { return -972129815 ^ masked_sort_param_state; }
		set { masked_sort_param_state = -972129815 ^ value; }
	}
	private int m_sort_param_state
	{
		get { return unmasked_sort_param_state; }
		set { unmasked_sort_param_state = value; }
	}
	public int sort_param_state
	{
		get { return unmasked_sort_param_state; }
	}
	private int unmasked_hp_max
	{
		get { return ~masked_hp_max; }
		set { masked_hp_max = ~value; }
	}
	private int m_hp_max
	{
		get { return unmasked_hp_max; }
		set { unmasked_hp_max = value; }
	}
	public int hp_max
	{
		get { return unmasked_hp_max; }
	}
	private int unmasked_hit
	{
		get { return ~(763012586 ^ masked_hit); }
		set { masked_hit = 763012586 ^ ~value; }
	}
	private int m_hit
	{
		get { return unmasked_hit; }
		set { unmasked_hit = value; }
	}
	public int hit
	{
		get { return unmasked_hit; }
	}
	private int unmasked_offense
	{
		get { return 84401566 ^ masked_offense; }
		set { masked_offense = 84401566 ^ value; }
	}
	private int m_offense
	{
		get { return unmasked_offense; }
		set { unmasked_offense = value; }
	}
	public int offense
	{
		get { return unmasked_offense; }
	}
	private int unmasked_avoidance
	{
		get { return ~(610873027 ^ masked_avoidance); }
		set { masked_avoidance = 610873027 ^ ~value; }
	}
	private int m_avoidance
	{
		get { return unmasked_avoidance; }
		set { unmasked_avoidance = value; }
	}
	public int avoidance
	{
		get { return unmasked_avoidance; }
	}
	private int unmasked_defense
	{
		get { return ~(1891551405 ^ masked_defense); }
		set { masked_defense = 1891551405 ^ ~value; }
	}
	private int m_defense
	{
		get { return unmasked_defense; }
		set { unmasked_defense = value; }
	}
	public int defense
	{
		get { return unmasked_defense; }
	}
	private int unmasked_speed
	{
		get { return ~(-1176007729 ^ masked_speed); }
		set { masked_speed = -1176007729 ^ ~value; }
	}
	private int m_speed
	{
		get { return unmasked_speed; }
		set { unmasked_speed = value; }
	}
	public int speed
	{
		get { return unmasked_speed; }
	}
	private int unmasked_perception
	{
		get { return ~masked_perception; }
		set { masked_perception = ~value; }
	}
	private int m_perception
	{
		get { return unmasked_perception; }
		set { unmasked_perception = value; }
	}
	public int perception
	{
		get { return unmasked_perception; }
	}
	private int unmasked_combat
	{
		get { return ~(-1165961219 ^ masked_combat); }
		set { masked_combat = -1165961219 ^ ~value; }
	}
	private int m_combat
	{
		get { return unmasked_combat; }
		set { unmasked_combat = value; }
	}
	public int combat
	{
		get { return unmasked_combat; }
	}
	private int unmasked_operation
	{
		get { return -1491457098 ^ masked_operation; }
		set { masked_operation = -1491457098 ^ value; }
	}
	private int m_operation
	{
		get { return unmasked_operation; }
		set { unmasked_operation = value; }
	}
	public int operation
	{
		get { return unmasked_operation; }
	}
	private int unmasked_lucky
	{
		get { return ~(1391214588 ^ masked_lucky); }
		set { masked_lucky = 1391214588 ^ ~value; }
	}
	private int m_lucky
	{
		get { return unmasked_lucky; }
		set { unmasked_lucky = value; }
	}
	public int lucky
	{
		get { return unmasked_lucky; }
	}
	/// <summary>
	/// Reads 26 keys in a fixed order. For each one, a local is seeded from the current decoded
	/// value, passed by ref to _parse, then written back through the m_ alias so it is re-encoded.
	/// It returns false for a null dictionary or at the first key that _parse rejects. Fields
	/// parsed before that point keep their new values, and later fields are left as they were.
	/// </summary>
	public override bool initialize(Dictionary<object,object> i_Data)
	{
		if(i_Data == null)
		{
			return false;
		}
		// A property cannot be passed by ref, so each value goes through a local copy. Skipping
		// the write-back would leave the masked field holding its old value.
		long userId = m_user_id;
		if(!_parse(ref userId, i_Data, "user_id")){ return false; }
		m_user_id = userId;
		string userName = m_user_name;
		if(!_parse(ref userName, i_Data, "user_name", true)){ return false; }
		m_user_name = userName;
		long playerId = m_player_id;
		if(!_parse(ref playerId, i_Data, "player_id")){ return false; }
		m_player_id = playerId;
		string loginDate = m_login_date;
		if(!_parse(ref loginDate, i_Data, "login_date", true)){ return false; }
		m_login_date = loginDate;
		int hrValue = m_hr;
		if(!_parse(ref hrValue, i_Data, "hr")){ return false; }
		m_hr = hrValue;
		string titleId = m_title_id;
		// title_id is the only string field here parsed with false as the last argument, unlike
		// the other strings, which pass true. What that flag changes is decided inside _parse.
		if(!_parse(ref titleId, i_Data, "title_id", false)){ return false; }
		m_title_id = titleId;
		string commentValue = m_comment;
		if(!_parse(ref commentValue, i_Data, "comment", true)){ return false; }
		m_comment = commentValue;
		string appealComment = m_appeal_comment;
		if(!_parse(ref appealComment, i_Data, "appeal_comment", true)){ return false; }
		m_appeal_comment = appealComment;
		string fileName = m_file_name;
		if(!_parse(ref fileName, i_Data, "file_name", true)){ return false; }
		m_file_name = fileName;
		long userCharacterId = m_user_character_id;
		if(!_parse(ref userCharacterId, i_Data, "user_character_id")){ return false; }
		m_user_character_id = userCharacterId;
		string characterName = m_character_name;
		if(!_parse(ref characterName, i_Data, "character_name", true)){ return false; }
		m_character_name = characterName;
		int characterClass = m_character_class;
		if(!_parse(ref characterClass, i_Data, "character_class")){ return false; }
		m_character_class = characterClass;
		int levelValue = m_level;
		if(!_parse(ref levelValue, i_Data, "level")){ return false; }
		m_level = levelValue;
		int lpValue = m_lp;
		if(!_parse(ref lpValue, i_Data, "lp")){ return false; }
		m_lp = lpValue;
		int hpValue = m_hp;
		if(!_parse(ref hpValue, i_Data, "hp")){ return false; }
		m_hp = hpValue;
		// sort_param_state is parsed between hp and hp_max. It takes the same position in
		// getCombinationData, so the two orders stay matched.
		int sortParamState = m_sort_param_state;
		if(!_parse(ref sortParamState, i_Data, "sort_param_state")){ return false; }
		m_sort_param_state = sortParamState;
		int hpMax = m_hp_max;
		if(!_parse(ref hpMax, i_Data, "hp_max")){ return false; }
		m_hp_max = hpMax;
		int hitValue = m_hit;
		if(!_parse(ref hitValue, i_Data, "hit")){ return false; }
		m_hit = hitValue;
		int offenseValue = m_offense;
		if(!_parse(ref offenseValue, i_Data, "offense")){ return false; }
		m_offense = offenseValue;
		int avoidanceValue = m_avoidance;
		if(!_parse(ref avoidanceValue, i_Data, "avoidance")){ return false; }
		m_avoidance = avoidanceValue;
		int defenseValue = m_defense;
		if(!_parse(ref defenseValue, i_Data, "defense")){ return false; }
		m_defense = defenseValue;
		int speedValue = m_speed;
		if(!_parse(ref speedValue, i_Data, "speed")){ return false; }
		m_speed = speedValue;
		int perceptionValue = m_perception;
		if(!_parse(ref perceptionValue, i_Data, "perception")){ return false; }
		m_perception = perceptionValue;
		int combatValue = m_combat;
		if(!_parse(ref combatValue, i_Data, "combat") ){ return false; }
		m_combat = combatValue;
		int operationValue = m_operation;
		if(!_parse(ref operationValue, i_Data, "operation")){ return false; }
		m_operation = operationValue;
		int luckyValue = m_lucky;
		if(!_parse(ref luckyValue, i_Data, "lucky")){ return false; }
		m_lucky = luckyValue;
		// This is reached only when all 26 keys have parsed.
		return true;
	}

	/// <summary>
	/// Builds one record from the decoded public getters: the same 26 values in initialize's order,
	/// separated by commas and ended by ';' so that several records can be joined into one string.
	/// A null string field appends nothing, which leaves two adjacent commas in its place; a field
	/// count of 26 therefore always gives 25 commas.
	/// </summary>
	public string getCombinationData()
	{
		
		System.Text.StringBuilder builder = new System.Text.StringBuilder();
		
		return builder
			.Append(user_id).Append(",")
			.Append(user_name).Append(",")
			.Append(player_id).Append(",")
			.Append(login_date).Append(",")
			.Append(hr).Append(",")
			.Append(title_id).Append(",")
			.Append(comment).Append(",")
			.Append(appeal_comment).Append(",")
			.Append(file_name).Append(",")
			.Append(user_character_id).Append(",")
			.Append(character_name).Append(",")
			.Append(character_class).Append(",")
			.Append(level).Append(",")
			.Append(lp).Append(",")
			.Append(hp).Append(",")
			.Append(sort_param_state).Append(",")
			.Append(hp_max).Append(",")
			.Append(hit).Append(",")
			.Append(offense).Append(",")
			.Append(avoidance).Append(",")
			.Append(defense).Append(",")
			.Append(speed).Append(",")
			.Append(perception).Append(",")
			.Append(combat).Append(",")
			.Append(operation).Append(",")
			.Append(lucky).Append(";")
			.ToString();
	}
}
