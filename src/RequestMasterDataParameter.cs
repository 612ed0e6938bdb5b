/*
 * Captures, at construction, one stored string per master table from
 * Global.param.crc.LoadCRCData(). Each string is exposed through a read-only property named like
 * its key, so mst_map returns the entry stored under "mst_map". When the store returns null every
 * value is null; otherwise each value is the stored entry, or null when that key is absent.
 * Nothing assigns the fields after the constructor, so an instance is a fixed snapshot, and a new
 * instance is needed to see later CRC data.
 */
using UnityEngine;

/// <summary>
/// Every field below starts as an empty string, but both branches of the constructor assign all 54
/// fields. A constructed instance therefore never shows that initial value: it holds either null or
/// whatever string the CRC store returned, which may itself be empty.
/// </summary>
public class RequestMasterDataParameter {

	//! メンバ変数
	// "mst_~" のパラメータ達
	private string	m_mst_map="";
	private string	m_mst_map_encount="";
	private string	m_mst_map_flag="";
	private string	m_mst_camp="";
	private string	m_mst_room="";
	private string	m_mst_character_weapon="";
	private string	m_mst_character_armor="";
	private string	m_mst_dungeon="";
	private string	m_mst_dungeon_detail="";
	private string	m_mst_battle="";
	private string	m_mst_battle_pattern="";
	private string	m_mst_battle_condition="";
	private string	m_mst_battle_action="";
	private string	m_mst_battle_action_type="";
	private string	m_mst_battle_abnormal="";
	/// <summary>
	/// A field name, its key string and its property name differ only by the m_ prefix and quoting,
	/// and that pattern is the only link between them. A mistyped key string is not caught by the
	/// compiler; it just leaves the field null.
	/// </summary>
	private string	m_mst_dig_item="";
	private string	m_mst_enemy="";
	private string	m_mst_encount_detail="";
	private string	m_mst_machine="";
	private string	m_mst_machine_item="";
	private string	m_mst_wanted="";
	private string	m_mst_hunter_rank="";
	private string	m_mst_flag="";
	private string	m_mst_flag_condition="";
	private string	m_mst_title="";
	private string	m_mst_title_condition="";
	private string	m_mst_init_character="";
	private string	m_mst_init_character_name="";
	private string	m_mst_character_growth="";
    private string  m_mst_character_level = "";
	private string	m_mst_tank_base="";
	private string	m_mst_tank_slot="";
	private string	m_mst_tank_parts="";
	private string	m_mst_tank_other="";
	private string	m_mst_tank_shell="";
	private string	m_mst_tank_decal="";
	private string	m_mst_init_tank="";
	private string	m_mst_init_turret="";
	private string	m_mst_tool="";
	private string	m_mst_tool_effect="";
	private string	m_mst_skill="";
	private string	m_mst_skill_detail="";
	private string	m_mst_skill_effect="";
	private string	m_mst_enemy_skill="";
	private string	m_mst_operator="";
	private string	m_mst_staff="";
	private string	m_mst_serif="";
	private string	m_mst_dismantle="";
	private string	m_mst_enhance="";
	private string	m_mst_metal_ticket="";
	private string	m_mst_ng_word="";
	private string	m_mst_voice="";
	private string	m_mst_voice_pack="";
    /// <summary>
    /// Adding a table takes four edits: a field here, an assignment to null in the null branch, a
    /// keyed lookup in the else branch and a getter below. If the null-branch line were left out,
    /// that field would keep its empty-string initializer when no CRC data exists, unlike every
    /// other table.
    /// </summary>
    private string m_mst_staff_roll="";

    /// <summary>
    /// Reads the CRC store once and branches on whether it returned anything; the store's result is
    /// not kept, only the strings copied out of it.
    /// </summary>
    public RequestMasterDataParameter()
    {
        // The result may be null, as the next check handles. Any other result must offer
        // ContainsKey and an indexer by key whose value can be assigned to a string field.
        var crc = Global.param.crc.LoadCRCData();
        if (crc == null)
        {
            // With no stored CRC data every table reads as null. That is the same value a table
            // gets when its key is missing in the else branch, so these properties alone cannot
            // tell a missing store from a missing key.
            m_mst_map = null;
            m_mst_map_encount = null;
            m_mst_map_flag = null;
            m_mst_camp = null;
            m_mst_room = null;
            m_mst_character_weapon = null;
            m_mst_character_armor = null;
            m_mst_dungeon = null;
            m_mst_dungeon_detail = null;
            m_mst_battle = null;
            m_mst_battle_pattern = null;
            m_mst_battle_condition = null;
            m_mst_battle_action = null;
            m_mst_battle_action_type = null;
            m_mst_battle_abnormal = null;
            m_mst_dig_item = null;
            m_mst_enemy = null;
            m_mst_encount_detail = null;
            m_mst_machine = null;
            m_mst_machine_item = null;
            m_mst_wanted = null;
            m_mst_hunter_rank = null;
            m_mst_flag = null;
            m_mst_flag_condition = null;
            m_mst_title = null;
            m_mst_title_condition = null;
            m_mst_init_character = null;
            m_mst_init_character_name = null;
            m_mst_character_growth = null;
            m_mst_character_level = null;
            m_mst_tank_base = null;
            m_mst_tank_slot = null;
            m_mst_tank_parts = null;
            m_mst_tank_other = null;
            m_mst_tank_shell = null;
            m_mst_tank_decal = null;
            m_mst_init_tank = null;
            m_mst_init_turret = null;
            m_mst_tool = null;
            m_mst_tool_effect = null;
            m_mst_skill = null;
            m_mst_skill_detail = null;
            m_mst_skill_effect = null;
            m_mst_enemy_skill = null;
            m_mst_operator = null;
            m_mst_staff = null;
            m_mst_serif = null;
            m_mst_dismantle = null;
            m_mst_enhance = null;
            m_mst_metal_ticket = null;
            m_mst_ng_word = null;
            m_mst_voice = null;
            m_mst_voice_pack = null;
            m_mst_staff_roll = null;
        }
        else
        {
            // ContainsKey is checked before the indexer, so an absent key yields null without
            // reaching the indexer. For example, a store holding only "mst_map" gives mst_map its
            // stored value and leaves mst_map_encount and every other field null.
            m_mst_map = crc.ContainsKey("mst_map") ? crc["mst_map"] : null;
            m_mst_map_encount = crc.ContainsKey("mst_map_encount") ? crc["mst_map_encount"] : null;
            m_mst_map_flag = crc.ContainsKey("mst_map_flag") ? crc["mst_map_flag"] : null;
            m_mst_camp = crc.ContainsKey("mst_camp") ? crc["mst_camp"] : null;
            m_mst_room = crc.ContainsKey("mst_room") ? crc["mst_room"] : null;
            m_mst_character_weapon = crc.ContainsKey("mst_character_weapon") ? crc["mst_character_weapon"] : null;
            m_mst_character_armor = crc.ContainsKey("mst_character_armor") ? crc["mst_character_armor"] : null;
            m_mst_dungeon = crc.ContainsKey("mst_dungeon") ? crc["mst_dungeon"] : null;
            m_mst_dungeon_detail = crc.ContainsKey("mst_dungeon_detail") ? crc["mst_dungeon_detail"] : null;
            m_mst_battle = crc.ContainsKey("mst_battle") ? crc["mst_battle"] : null;
            m_mst_battle_pattern = crc.ContainsKey("mst_battle_pattern") ? crc["mst_battle_pattern"] : null;
            m_mst_battle_condition = crc.ContainsKey("mst_battle_condition") ? crc["mst_battle_condition"] : null;
            m_mst_battle_action = crc.ContainsKey("mst_battle_action") ? crc["mst_battle_action"] : null;
            m_mst_battle_action_type = crc.ContainsKey("mst_battle_action_type") ? crc["mst_battle_action_type"] : null;
            m_mst_battle_abnormal = crc.ContainsKey("mst_battle_abnormal") ? crc["mst_battle_abnormal"] : null;
            m_mst_dig_item = crc.ContainsKey("mst_dig_item") ? crc["mst_dig_item"] : null;
            m_mst_enemy = crc.ContainsKey("mst_enemy") ? crc["mst_enemy"] : null;
            m_mst_encount_detail = crc.ContainsKey("mst_encount_detail") ? crc["mst_encount_detail"] : null;
            m_mst_machine = crc.ContainsKey("mst_machine") ? crc["mst_machine"] : null;
            m_mst_machine_item = crc.ContainsKey("mst_machine_item") ? crc["mst_machine_item"] : null;
            m_mst_wanted = crc.ContainsKey("mst_wanted") ? crc["mst_wanted"] : null;
            m_mst_hunter_rank = crc.ContainsKey("mst_hunter_rank") ? crc["mst_hunter_rank"] : null;
            m_mst_flag = crc.ContainsKey("mst_flag") ? crc["mst_flag"] : null;
            m_mst_flag_condition = crc.ContainsKey("mst_flag_condition") ? crc["mst_flag_condition"] : null;
            m_mst_title = crc.ContainsKey("mst_title") ? crc["mst_title"] : null;
            m_mst_title_condition = crc.ContainsKey("mst_title_condition") ? crc["mst_title_condition"] : null;
            m_mst_init_character = crc.ContainsKey("mst_init_character") ? crc["mst_init_character"] : null;
            m_mst_init_character_name = crc.ContainsKey("mst_init_character_name") ? crc["mst_init_character_name"] : null;
            m_mst_character_growth = crc.ContainsKey("mst_character_growth") ? crc["mst_character_growth"] : null;
            m_mst_character_level = crc.ContainsKey("mst_character_level") ? crc["mst_character_level"] : null;
            m_mst_tank_base = crc.ContainsKey("mst_tank_base") ? crc["mst_tank_base"] : null;
            m_mst_tank_slot = crc.ContainsKey("mst_tank_slot") ? crc["mst_tank_slot"] : null;
            m_mst_tank_parts = crc.ContainsKey("mst_tank_parts") ? crc["mst_tank_parts"] : null;
            m_mst_tank_other = crc.ContainsKey("mst_tank_other") ? crc["mst_tank_other"] : null;
            m_mst_tank_shell = crc.ContainsKey("mst_tank_shell") ? crc["mst_tank_shell"] : null;
            m_mst_tank_decal = crc.ContainsKey("mst_tank_decal") ? crc["mst_tank_decal"] : null;
            m_mst_init_tank = crc.ContainsKey("mst_init_tank") ? crc["mst_init_tank"] : null;
            m_mst_init_turret = crc.ContainsKey("mst_init_turret") ? crc["mst_init_turret"] : null;
            m_mst_tool = crc.ContainsKey("mst_tool") ? crc["mst_tool"] : null;
            m_mst_tool_effect = crc.ContainsKey("mst_tool_effect") ? crc["mst_tool_effect"] : null;
            m_mst_skill = crc.ContainsKey("mst_skill") ? crc["mst_skill"] : null;
            m_mst_skill_detail = crc.ContainsKey("mst_skill_detail") ? crc["mst_skill_detail"] : null;
            m_mst_skill_effect = crc.ContainsKey("mst_skill_effect") ? crc["mst_skill_effect"] : null;
            m_mst_enemy_skill = crc.ContainsKey("mst_enemy_skill") ? crc["mst_enemy_skill"] : null;
            m_mst_operator = crc.ContainsKey("mst_operator") ? crc["mst_operator"] : null;
            m_mst_staff = crc.ContainsKey("mst_staff") ? crc["mst_staff"] : null;
            m_mst_serif = crc.ContainsKey("mst_serif") ? crc["mst_serif"] : null;
            m_mst_dismantle = crc.ContainsKey("mst_dismantle") ? crc["mst_dismantle"] : null;
            m_mst_enhance = crc.ContainsKey("mst_enhance") ? crc["mst_enhance"] : null;
            m_mst_metal_ticket = crc.ContainsKey("mst_metal_ticket") ? crc["mst_metal_ticket"] : null;
            m_mst_ng_word = crc.ContainsKey("mst_ng_word") ? crc["mst_ng_word"] : null;
            m_mst_voice = crc.ContainsKey("mst_voice") ? crc["mst_voice"] : null;
            m_mst_voice_pack = crc.ContainsKey("mst_voice_pack") ? crc["mst_voice_pack"] : null;
            // The else branch covers the same 54 fields as the null branch; each assignment is
            // independent of the others, so their order carries no meaning.
            m_mst_staff_roll = crc.ContainsKey("mst_staff_roll") ? crc["mst_staff_roll"] : null;
        }
    }

	//! プロパティ
    public string mst_map { get { return m_mst_map; } }
    /// <summary>
    /// Each getter returns its field unchanged: null when the CRC store was empty or lacked the
    /// key, otherwise the stored string. Callers that dereference a value must allow for null.
    /// </summary>
    public string mst_map_encount { get { return m_mst_map_encount; } }
    public string mst_map_flag { get { return m_mst_map_flag; } }
    public string mst_camp { get { return m_mst_camp; } }
    public string mst_room { get { return m_mst_room; } }
    public string mst_character_weapon { get { return m_mst_character_weapon; } }
    public string mst_character_armor { get { return m_mst_character_armor; } }
    public string mst_dungeon { get { return m_mst_dungeon; } }
    public string mst_dungeon_detail { get { return m_mst_dungeon_detail; } }
    public string mst_battle { get { return m_mst_battle; } }
    public string mst_battle_pattern { get { return m_mst_battle_pattern; } }
    public string mst_battle_condition { get { return m_mst_battle_condition; } }
    public string mst_battle_action { get { return m_mst_battle_action; } }
    public string mst_battle_action_type { get { return m_mst_battle_action_type; } }
    public string mst_battle_abnormal { get { return m_mst_battle_abnormal; } }
    public string mst_dig_item { get { return m_mst_dig_item; } }
    public string mst_enemy { get { return m_mst_enemy; } }
    public string mst_encount_detail { get { return m_mst_encount_detail; } }
	public string mst_machine { get { return m_mst_machine; } }
    public string mst_machine_item { get { return m_mst_machine_item; } }
    public string mst_wanted { get { return m_mst_wanted; } }
    public string mst_hunter_rank { get { return m_mst_hunter_rank; } }
    public string mst_flag { get { return m_mst_flag; } }
    public string mst_flag_condition { get { return m_mst_flag_condition; } }
    public string mst_title { get { return m_mst_title; } }
    public string mst_title_condition { get { return m_mst_title_condition; } }
    public string mst_init_character { get { return m_mst_init_character; } }
    public string mst_init_character_name { get { return m_mst_init_character_name; } }
    public string mst_character_growth { get { return m_mst_character_growth; } }
	public string mst_character_level { get { return m_mst_character_level; } }	
	public string mst_tank_base { get { return m_mst_tank_base; } }
    public string mst_tank_slot { get { return m_mst_tank_slot; } }
    public string mst_tank_parts { get { return m_mst_tank_parts; } }
    public string mst_tank_other { get { return m_mst_tank_other; } }
    public string mst_tank_shell { get { return m_mst_tank_shell; } }
    public string mst_tank_decal { get { return m_mst_tank_decal; } }
    public string mst_init_tank { get { return m_mst_init_tank; } }
    public string mst_init_turret { get { return m_mst_init_turret; } }
    public string mst_tool { get { return m_mst_tool; } }
    public string mst_tool_effect { get { return m_mst_tool_effect; } }
    public string mst_skill { get { return m_mst_skill; } }
    public string mst_skill_detail { get { return m_mst_skill_detail; } }
    public string mst_skill_effect { get { return m_mst_skill_effect; } }
    public string mst_enemy_skill { get { return m_mst_enemy_skill; } }
    public string mst_operator { get { return m_mst_operator; } }
    public string mst_staff { get { return m_mst_staff; } }
    public string mst_serif { get { return m_mst_serif; } }
    public string mst_dismantle { get { return m_mst_dismantle; } }
    public string mst_enhance { get { return m_mst_enhance; } }
    public string mst_metal_ticket { get { return m_mst_metal_ticket; } }
    public string mst_ng_word { get { return m_mst_ng_word; } }
    public string mst_voice { get { return m_mst_voice; } }
    public string mst_voice_pack { get { return m_mst_voice_pack; } }
    /// <summary>
    /// As with the other getters, this one has no setter, so the value stays exactly what the
    /// constructor read for the "mst_staff_roll" key.
    /// </summary>
    public string mst_staff_roll { get { return m_mst_staff_roll; } }
}
