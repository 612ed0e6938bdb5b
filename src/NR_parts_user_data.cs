/*
 * Turns a loosely typed dictionary into typed parts, one per known key. Single sections become one
 * child part, and list sections become arrays of child parts, each built by its own initialize. If
 * any child or list element has the wrong shape or fails to initialize, the whole call returns
 * false. Keys are read in a fixed order, and fields filled before a failure keep their values.
 * Absent keys and empty lists leave the matching field null, so callers must check each property
 * for null.
 */
using System;
using System.Collections.Generic;
/// <summary>
/// Every field starts null and is set only inside initialize; the properties below give read-only
/// access to them.
/// </summary>
[Serializable]
public class NR_parts_user_data : NR_Base_parts
{
	/// <summary>
	/// The four single sections hold one part each, or null when their key is absent.
	/// </summary>
	private NR_parts_user						m_user = null;
	private NR_parts_user_param					m_user_param = null;
	private NR_parts_user_detail					m_user_detail = null;
	private NR_parts_user_doping					m_user_doping = null;
	/// <summary>
	/// Array fields are null when the key is missing or the list is empty; otherwise they hold one
	/// element per list entry, in the same order.
	/// </summary>
	private NR_parts_user_team[]					m_user_team = null;
	private NR_parts_user_character[]					m_user_character = null;
	private NR_parts_user_character_param[]					m_user_character_param = null;
	private NR_parts_user_character_skill[]					m_user_character_skill = null;
	private NR_parts_user_character_weapon[]					m_user_character_weapon = null;
	private NR_parts_user_character_armor[]					m_user_character_armor = null;
	private NR_parts_user_tool[]					m_user_tool = null;
	private NR_parts_user_tank[]					m_user_tank = null;
	private NR_parts_user_tank_base[]					m_user_tank_base = null;
	private NR_parts_user_tank_parts[]					m_user_tank_parts = null;
	private NR_parts_user_tank_other[]					m_user_tank_other = null;
	private NR_parts_user_tank_shell[]					m_user_tank_shell = null;
	private NR_parts_user_tank_decal[]					m_user_tank_decal = null;
	private NR_parts_user_voice_pack[]					m_user_voice_pack = null;
	private NR_parts_user_get_item[]					m_user_get_item = null;
	private NR_parts_user_wanted[]					m_user_wanted = null;
	/// <summary>
	/// A single part like the first four, but read last, after all list sections.
	/// </summary>
	private NR_parts_user_push					m_user_push = null;

	/// <summary>
	/// Leaves every field null, so initialize must run before any property returns data.
	/// </summary>
	public NR_parts_user_data() : base() {}

	/// <summary>
	/// The properties return the stored references directly, so callers share these arrays and
	/// parts, and any change made through them is seen here.
	/// </summary>
	public NR_parts_user						user				{get{return m_user;}}
	public NR_parts_user_param					user_param				{get{return m_user_param;}}
	public NR_parts_user_detail					user_detail				{get{return m_user_detail;}}
	public NR_parts_user_doping					user_doping				{get{return m_user_doping;}}
	public NR_parts_user_team[]					user_team				{get{return m_user_team;}}
	public NR_parts_user_character[]					user_character				{get{return m_user_character;}}
	public NR_parts_user_character_param[]					user_character_param				{get{return m_user_character_param;}}
	public NR_parts_user_character_skill[]					user_character_skill				{get{return m_user_character_skill;}}
	public NR_parts_user_character_weapon[]					user_character_weapon				{get{return m_user_character_weapon;}}
	public NR_parts_user_character_armor[]					user_character_armor				{get{return m_user_character_armor;}}
	public NR_parts_user_tool[]					user_tool				{get{return m_user_tool;}}
	public NR_parts_user_tank[]					user_tank				{get{return m_user_tank;}}
	public NR_parts_user_tank_base[]					user_tank_base				{get{return m_user_tank_base;}}
	public NR_parts_user_tank_parts[]					user_tank_parts				{get{return m_user_tank_parts;}}
	public NR_parts_user_tank_other[]					user_tank_other				{get{return m_user_tank_other;}}
	public NR_parts_user_tank_shell[]					user_tank_shell				{get{return m_user_tank_shell;}}
	public NR_parts_user_tank_decal[]					user_tank_decal				{get{return m_user_tank_decal;}}
	public NR_parts_user_voice_pack[]					user_voice_pack				{get{return m_user_voice_pack;}}
	public NR_parts_user_get_item[]					user_get_item				{get{return m_user_get_item;}}
	public NR_parts_user_wanted[]					user_wanted				{get{return m_user_wanted;}}
	public NR_parts_user_push					user_push				{get{return m_user_push;}}

	/// <summary>
	/// Returns true only when every key that is present parses. It returns false on null input, on
	/// a section of the wrong type, or when a child initialize fails.
	/// </summary>
	public
	override
	bool
	initialize(Dictionary<object, object> i_Data)
	{
		// A null dictionary is rejected before any field is touched.
		if (i_Data == null) {
			return false;
		}
		// The do/while(false) runs once; each break jumps to the final return false, so every
		// break is a failure exit.
		do {
			// Only keys that exist are read; a missing section is not an error and leaves its
			// field null.
			if (i_Data.ContainsKey("user")) {
				// This is an exact type comparison: the value must be a Dictionary<object, object>
				// itself, so a derived dictionary type or a list here ends parsing with false.
				if (typeof(Dictionary<object, object>) != i_Data["user"].GetType()) {
					break;
				}
				// The part is assigned before its initialize runs, so if that call fails, m_user
				// still holds the partly filled object.
				m_user = new NR_parts_user();
				if (!m_user.initialize((Dictionary<object, object>)i_Data["user"])) {
					break;
				}
			}
			if (i_Data.ContainsKey("user_param")) {
				if (typeof(Dictionary<object, object>) != i_Data["user_param"].GetType()) {
					break;
				}
				m_user_param = new NR_parts_user_param();
				if (!m_user_param.initialize((Dictionary<object, object>)i_Data["user_param"])) {
					break;
				}
			}
			if (i_Data.ContainsKey("user_detail")) {
				if (typeof(Dictionary<object, object>) != i_Data["user_detail"].GetType()) {
					break;
				}
				m_user_detail = new NR_parts_user_detail();
				if (!m_user_detail.initialize((Dictionary<object, object>)i_Data["user_detail"])) {
					break;
				}
			}
			if (i_Data.ContainsKey("user_doping")) {
				if (typeof(Dictionary<object, object>) != i_Data["user_doping"].GetType()) {
					break;
				}
				m_user_doping = new NR_parts_user_doping();
				if (!m_user_doping.initialize((Dictionary<object, object>)i_Data["user_doping"])) {
					break;
				}
			}
			// List sections accept either a List<object> or an array, and both are converted to
			// object[] so that one loop handles them.
			if (i_Data.ContainsKey("user_team")) {
				object[] items = null;
				// ToArray copies the list, so the parts built below do not depend on later changes
				// to the source list.
				if (typeof(List<object>) == i_Data["user_team"].GetType()) {
					items = ((List<object>)i_Data["user_team"]).ToArray();
				} else if (i_Data["user_team"].GetType().IsArray) {
					// The array branch casts straight to object[]; its elements are still
					// type-checked one by one below.
					items = (object[])i_Data["user_team"];
				} else {
					// Any other value type, such as a single dictionary where a list is expected,
					// is a failure.
					break;
				}
				int count = items.Length;
				// With an empty list, count is 0 and allocation is skipped, so m_user_team stays
				// null rather than becoming a zero-length array.
				if (0 < count) {
					// The array is allocated at full length before elements are parsed, so if an
					// element fails, it and every later entry stay null in the stored array.
					m_user_team = new NR_parts_user_team[count];
					// Example: a list of three dictionaries gives an array of three parts, with
					// index 0 built from the first entry.
					for(int i = 0; i < count; i++) {
						if (typeof(Dictionary<object, object>) != items[i].GetType()) {
							// Element failures return false directly instead of breaking, which
							// gives the same false result as the break path.
							return false;
						}
						m_user_team[i] = new NR_parts_user_team();
						if (!m_user_team[i].initialize((Dictionary<object, object>)items[i])) {
							return false;
						}
					}
				}
			}
			// The character sections follow the same list pattern as user_team. Each is
			// independent, so one can be filled while another is absent.
			if (i_Data.ContainsKey("user_character")) {
				object[] items = null;
				if (typeof(List<object>) == i_Data["user_character"].GetType()) {
					items = ((List<object>)i_Data["user_character"]).ToArray();
				} else if (i_Data["user_character"].GetType().IsArray) {
					items = (object[])i_Data["user_character"];
				} else {
					break;
				}
				int count = items.Length;
				if (0 < count) {
					m_user_character = new NR_parts_user_character[count];
					for(int i = 0; i < count; i++) {
						if (typeof(Dictionary<object, object>) != items[i].GetType()) {
							return false;
						}
						m_user_character[i] = new NR_parts_user_character();
						if (!m_user_character[i].initialize((Dictionary<object, object>)items[i])) {
							return false;
						}
					}
				}
			}
			if (i_Data.ContainsKey("user_character_param")) {
				object[] items = null;
				if (typeof(List<object>) == i_Data["user_character_param"].GetType()) {
					items = ((List<object>)i_Data["user_character_param"]).ToArray();
				} else if (i_Data["user_character_param"].GetType().IsArray) {
					items = (object[])i_Data["user_character_param"];
				} else {
					break;
				}
				int count = items.Length;
				if (0 < count) {
					m_user_character_param = new NR_parts_user_character_param[count];
					for(int i = 0; i < count; i++) {
						if (typeof(Dictionary<object, object>) != items[i].GetType()) {
							return false;
						}
						m_user_character_param[i] = new NR_parts_user_character_param();
						if (!m_user_character_param[i].initialize((Dictionary<object, object>)items[i])) {
							return false;
						}
					}
				}
			}
			if (i_Data.ContainsKey("user_character_skill")) {
				object[] items = null;
				if (typeof(List<object>) == i_Data["user_character_skill"].GetType()) {
					items = ((List<object>)i_Data["user_character_skill"]).ToArray();
				} else if (i_Data["user_character_skill"].GetType().IsArray) {
					items = (object[])i_Data["user_character_skill"];
				} else {
					break;
				}
				int count = items.Length;
				if (0 < count) {
					m_user_character_skill = new NR_parts_user_character_skill[count];
					for(int i = 0; i < count; i++) {
						if (typeof(Dictionary<object, object>) != items[i].GetType()) {
							return false;
						}
						m_user_character_skill[i] = new NR_parts_user_character_skill();
						if (!m_user_character_skill[i].initialize((Dictionary<object, object>)items[i])) {
							return false;
						}
					}
				}
			}
			if (i_Data.ContainsKey("user_character_weapon")) {
				object[] items = null;
				if (typeof(List<object>) == i_Data["user_character_weapon"].GetType()) {
					items = ((List<object>)i_Data["user_character_weapon"]).ToArray();
				} else if (i_Data["user_character_weapon"].GetType().IsArray) {
					items = (object[])i_Data["user_character_weapon"];
				} else {
					break;
				}
				int count = items.Length;
				if (0 < count) {
					m_user_character_weapon = new NR_parts_user_character_weapon[count];
					for(int i = 0; i < count; i++) {
						if (typeof(Dictionary<object, object>) != items[i].GetType()) {
							return false;
						}
						m_user_character_weapon[i] = new NR_parts_user_character_weapon();
						if (!m_user_character_weapon[i].initialize((Dictionary<object, object>)items[i])) {
							return false;
						}
					}
				}
			}
			if (i_Data.ContainsKey("user_character_armor")) {
				object[] items = null;
				if (typeof(List<object>) == i_Data["user_character_armor"].GetType()) {
					items = ((List<object>)i_Data["user_character_armor"]).ToArray();
				} else if (i_Data["user_character_armor"].GetType().IsArray) {
					items = (object[])i_Data["user_character_armor"];
				} else {
					break;
				}
				int count = items.Length;
				if (0 < count) {
					m_user_character_armor = new NR_parts_user_character_armor[count];
					for(int i = 0; i < count; i++) {
						if (typeof(Dictionary<object, object>) != items[i].GetType()) {
							return false;
						}
						m_user_character_armor[i] = new NR_parts_user_character_armor();
						if (!m_user_character_armor[i].initialize((Dictionary<object, object>)items[i])) {
							return false;
						}
					}
				}
			}
			// The remaining lists, from user_tool through user_wanted, follow the same pattern.
			// The block order only decides which fields are already set when a later section
			// fails.
			if (i_Data.ContainsKey("user_tool")) {
				object[] items = null;
				if (typeof(List<object>) == i_Data["user_tool"].GetType()) {
					items = ((List<object>)i_Data["user_tool"]).ToArray();
				} else if (i_Data["user_tool"].GetType().IsArray) {
					items = (object[])i_Data["user_tool"];
				} else {
					break;
				}
				int count = items.Length;
				if (0 < count) {
					m_user_tool = new NR_parts_user_tool[count];
					for(int i = 0; i < count; i++) {
						if (typeof(Dictionary<object, object>) != items[i].GetType()) {
							return false;
						}
						m_user_tool[i] = new NR_parts_user_tool();
						if (!m_user_tool[i].initialize((Dictionary<object, object>)items[i])) {
							return false;
						}
					}
				}
			}
			if (i_Data.ContainsKey("user_tank")) {
				object[] items = null;
				if (typeof(List<object>) == i_Data["user_tank"].GetType()) {
					items = ((List<object>)i_Data["user_tank"]).ToArray();
				} else if (i_Data["user_tank"].GetType().IsArray) {
					items = (object[])i_Data["user_tank"];
				} else {
					break;
				}
				int count = items.Length;
				if (0 < count) {
					m_user_tank = new NR_parts_user_tank[count];
					for(int i = 0; i < count; i++) {
						if (typeof(Dictionary<object, object>) != items[i].GetType()) {
							return false;
						}
						m_user_tank[i] = new NR_parts_user_tank();
						if (!m_user_tank[i].initialize((Dictionary<object, object>)items[i])) {
							return false;
						}
					}
				}
			}
			if (i_Data.ContainsKey("user_tank_base")) {
				object[] items = null;
				if (typeof(List<object>) == i_Data["user_tank_base"].GetType()) {
					items = ((List<object>)i_Data["user_tank_base"]).ToArray();
				} else if (i_Data["user_tank_base"].GetType().IsArray) {
					items = (object[])i_Data["user_tank_base"];
				} else {
					break;
				}
				int count = items.Length;
				if (0 < count) {
					m_user_tank_base = new NR_parts_user_tank_base[count];
					for(int i = 0; i < count; i++) {
						if (typeof(Dictionary<object, object>) != items[i].GetType()) {
							return false;
						}
						m_user_tank_base[i] = new NR_parts_user_tank_base();
						if (!m_user_tank_base[i].initialize((Dictionary<object, object>)items[i])) {
							return false;
						}
					}
				}
			}
			if (i_Data.ContainsKey("user_tank_parts")) {
				object[] items = null;
				if (typeof(List<object>) == i_Data["user_tank_parts"].GetType()) {
					items = ((List<object>)i_Data["user_tank_parts"]).ToArray();
				} else if (i_Data["user_tank_parts"].GetType().IsArray) {
					items = (object[])i_Data["user_tank_parts"];
				} else {
					break;
				}
				int count = items.Length;
				if (0 < count) {
					m_user_tank_parts = new NR_parts_user_tank_parts[count];
					for(int i = 0; i < count; i++) {
						if (typeof(Dictionary<object, object>) != items[i].GetType()) {
							return false;
						}
						m_user_tank_parts[i] = new NR_parts_user_tank_parts();
						if (!m_user_tank_parts[i].initialize((Dictionary<object, object>)items[i])) {
							return false;
						}
					}
				}
			}
			if (i_Data.ContainsKey("user_tank_other")) {
				object[] items = null;
				if (typeof(List<object>) == i_Data["user_tank_other"].GetType()) {
					items = ((List<object>)i_Data["user_tank_other"]).ToArray();
				} else if (i_Data["user_tank_other"].GetType().IsArray) {
					items = (object[])i_Data["user_tank_other"];
				} else {
					break;
				}
				int count = items.Length;
				if (0 < count) {
					m_user_tank_other = new NR_parts_user_tank_other[count];
					for(int i = 0; i < count; i++) {
						if (typeof(Dictionary<object, object>) != items[i].GetType()) {
							return false;
						}
						m_user_tank_other[i] = new NR_parts_user_tank_other();
						if (!m_user_tank_other[i].initialize((Dictionary<object, object>)items[i])) {
							return false;
						}
					}
				}
			}
			if (i_Data.ContainsKey("user_tank_shell")) {
				object[] items = null;
				if (typeof(List<object>) == i_Data["user_tank_shell"].GetType()) {
					items = ((List<object>)i_Data["user_tank_shell"]).ToArray();
				} else if (i_Data["user_tank_shell"].GetType().IsArray) {
					items = (object[])i_Data["user_tank_shell"];
				} else {
					break;
				}
				int count = items.Length;
				if (0 < count) {
					m_user_tank_shell = new NR_parts_user_tank_shell[count];
					for(int i = 0; i < count; i++) {
						if (typeof(Dictionary<object, object>) != items[i].GetType()) {
							return false;
						}
						m_user_tank_shell[i] = new NR_parts_user_tank_shell();
						if (!m_user_tank_shell[i].initialize((Dictionary<object, object>)items[i])) {
							return false;
						}
					}
				}
			}
			if (i_Data.ContainsKey("user_tank_decal")) {
				object[] items = null;
				if (typeof(List<object>) == i_Data["user_tank_decal"].GetType()) {
					items = ((List<object>)i_Data["user_tank_decal"]).ToArray();
				} else if (i_Data["user_tank_decal"].GetType().IsArray) {
					items = (object[])i_Data["user_tank_decal"];
				} else {
					break;
				}
				int count = items.Length;
				if (0 < count) {
					m_user_tank_decal = new NR_parts_user_tank_decal[count];
					for(int i = 0; i < count; i++) {
						if (typeof(Dictionary<object, object>) != items[i].GetType()) {
							return false;
						}
						m_user_tank_decal[i] = new NR_parts_user_tank_decal();
						if (!m_user_tank_decal[i].initialize((Dictionary<object, object>)items[i])) {
							return false;
						}
					}
				}
			}
			if (i_Data.ContainsKey("user_voice_pack")) {
				object[] items = null;
				if (typeof(List<object>) == i_Data["user_voice_pack"].GetType()) {
					items = ((List<object>)i_Data["user_voice_pack"]).ToArray();
				} else if (i_Data["user_voice_pack"].GetType().IsArray) {
					items = (object[])i_Data["user_voice_pack"];
				} else {
					break;
				}
				int count = items.Length;
				if (0 < count) {
					m_user_voice_pack = new NR_parts_user_voice_pack[count];
					for(int i = 0; i < count; i++) {
						if (typeof(Dictionary<object, object>) != items[i].GetType()) {
							return false;
						}
						m_user_voice_pack[i] = new NR_parts_user_voice_pack();
						if (!m_user_voice_pack[i].initialize((Dictionary<object, object>)items[i])) {
							return false;
						}
					}
				}
			}
			if (i_Data.ContainsKey("user_get_item")) {
				object[] items = null;
				if (typeof(List<object>) == i_Data["user_get_item"].GetType()) {
					items = ((List<object>)i_Data["user_get_item"]).ToArray();
				} else if (i_Data["user_get_item"].GetType().IsArray) {
					items = (object[])i_Data["user_get_item"];
				} else {
					break;
				}
				int count = items.Length;
				if (0 < count) {
					m_user_get_item = new NR_parts_user_get_item[count];
					for(int i = 0; i < count; i++) {
						if (typeof(Dictionary<object, object>) != items[i].GetType()) {
							return false;
						}
						m_user_get_item[i] = new NR_parts_user_get_item();
						if (!m_user_get_item[i].initialize((Dictionary<object, object>)items[i])) {
							return false;
						}
					}
				}
			}
			if (i_Data.ContainsKey("user_wanted")) {
				object[] items = null;
				if (typeof(List<object>) == i_Data["user_wanted"].GetType()) {
					items = ((List<object>)i_Data["user_wanted"]).ToArray();
				} else if (i_Data["user_wanted"].GetType().IsArray) {
					items = (object[])i_Data["user_wanted"];
				} else {
					break;
				}
				int count = items.Length;
				if (0 < count) {
					m_user_wanted = new NR_parts_user_wanted[count];
					for(int i = 0; i < count; i++) {
						if (typeof(Dictionary<object, object>) != items[i].GetType()) {
							return false;
						}
						m_user_wanted[i] = new NR_parts_user_wanted();
						if (!m_user_wanted[i].initialize((Dictionary<object, object>)items[i])) {
							return false;
						}
					}
				}
			}
			// user_push is a single dictionary section like user, checked after all the lists.
			if (i_Data.ContainsKey("user_push")) {
				if (typeof(Dictionary<object, object>) != i_Data["user_push"].GetType()) {
					break;
				}
				m_user_push = new NR_parts_user_push();
				if (!m_user_push.initialize((Dictionary<object, object>)i_Data["user_push"])) {
					break;
				}
			}
			// Absent keys count as success, so an empty dictionary returns true with all fields
			// null.
			return true;
		} while (false);
		// Reached only through a break.
		return false;
	}
}
