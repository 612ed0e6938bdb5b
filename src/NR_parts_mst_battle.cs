/*
 * Holds one row of battle master data: two leading key columns followed by six numbered slots of
 * ten string columns each, 62 columns in total. Each column is kept in a private field as Base64
 * of its UTF-8 bytes, and a private *_value property encodes on write and decodes on read. The
 * matching public property only exposes the decoded getter, so outside code can read values but
 * never assign them. initialize fills every column in a fixed order from a dictionary keyed by
 * column name, and getCombinationData writes the decoded values back out in that same order as one
 * comma-separated line ending in a semicolon.
 */
using System;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// mst_battle_master対応データ型
/// </summary>
[System.Serializable]
public class NR_parts_mst_battle : NR_Base_parts {
	/// <summary>
	/// Private codec for battle_id: the getter turns the stored Base64 text back into UTF-8 bytes
	/// and then into a string, and the setter does the reverse. For example, setting "A1" stores
	/// the bytes 0x41 0x31 as "QTE=", and reading that back gives "A1" again. Null is passed
	/// through unchanged in both directions, so a null column stays null rather than turning into
	/// an empty string. Every other *_value property in the class follows this same pattern with
	/// its own backing field.
	/// </summary>
	private string battle_id_value{
		// Decoding only ever sees text produced by the setter below, because the setter is the
		// only code in this class that writes m_battle_id.
		get { return m_battle_id == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(m_battle_id)); }
		set { m_battle_id = value == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)); }
	}
	/// <summary>
	/// Backing store for battle_id: holds either null or Base64 text, never the plain value. Code
	/// that reads this field directly gets the encoded form and has to go through the *_value
	/// property to get the real string.
	/// </summary>
	private string m_battle_id;
	/// <summary>
	/// Read-only outside the class. The only route that changes the value is initialize, which
	/// writes through the private setter.
	/// </summary>
	public string battle_id {
		get { return this.battle_id_value; }
	}
	/// <summary>
	/// Second key column. Like battle_id, initialize passes true as the last _parse argument for
	/// it; every slot column below gets false.
	/// </summary>
	private string battle_pattern_id_value{
		get { return m_battle_pattern_id == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(m_battle_pattern_id)); }
		set { m_battle_pattern_id = value == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)); }
	}
	private string m_battle_pattern_id;
	public string battle_pattern_id {
		get { return this.battle_pattern_id_value; }
	}
	/// <summary>
	/// Slot 1 starts here. Each slot is a run of ten columns sharing the same numeric suffix:
	/// condition id, action id, motion name and sound, action start and sound, action effect and
	/// sound, and effect and sound. Slots 1 to 4 are declared, parsed and written out in exactly
	/// this order.
	/// </summary>
	private string battle_condition_id_1_value{
		get { return m_battle_condition_id_1 == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(m_battle_condition_id_1)); }
		set { m_battle_condition_id_1 = value == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)); }
	}
	private string m_battle_condition_id_1;
	public string battle_condition_id_1 {
		get { return this.battle_condition_id_1_value; }
	}
	private string battle_action_id_1_value{
		get { return m_battle_action_id_1 == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(m_battle_action_id_1)); }
		set { m_battle_action_id_1 = value == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)); }
	}
	private string m_battle_action_id_1;
	public string battle_action_id_1 {
		get { return this.battle_action_id_1_value; }
	}
	/// <summary>
	/// Part of slot 1. Its position here is the position initialize reads it in and the position it
	/// takes in the output line, so moving a declaration alone changes nothing, but moving its
	/// initialize block or its place in getCombinationData changes the column order.
	/// </summary>
	private string motion_name_1_value{
		get { return m_motion_name_1 == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(m_motion_name_1)); }
		set { m_motion_name_1 = value == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)); }
	}
	private string m_motion_name_1;
	public string motion_name_1 {
		get { return this.motion_name_1_value; }
	}
	private string motion_se_1_value{
		get { return m_motion_se_1 == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(m_motion_se_1)); }
		set { m_motion_se_1 = value == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)); }
	}
	private string m_motion_se_1;
	public string motion_se_1 {
		get { return this.motion_se_1_value; }
	}
	private string action_start_1_value{
		get { return m_action_start_1 == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(m_action_start_1)); }
		set { m_action_start_1 = value == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)); }
	}
	private string m_action_start_1;
	public string action_start_1 {
		get { return this.action_start_1_value; }
	}
	private string start_se_1_value{
		get { return m_start_se_1 == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(m_start_se_1)); }
		set { m_start_se_1 = value == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)); }
	}
	private string m_start_se_1;
	public string start_se_1 {
		get { return this.start_se_1_value; }
	}
	private string action_effect_1_value{
		get { return m_action_effect_1 == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(m_action_effect_1)); }
		set { m_action_effect_1 = value == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)); }
	}
	private string m_action_effect_1;
	public string action_effect_1 {
		get { return this.action_effect_1_value; }
	}
	private string action_se_1_value{
		get { return m_action_se_1 == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(m_action_se_1)); }
		set { m_action_se_1 = value == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)); }
	}
	private string m_action_se_1;
	public string action_se_1 {
		get { return this.action_se_1_value; }
	}
	/// <summary>
	/// The last two slot-1 columns close the group of ten, and the next one written after
	/// effect_se_1 is battle_condition_id_2.
	/// </summary>
	private string effect_1_value{
		get { return m_effect_1 == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(m_effect_1)); }
		set { m_effect_1 = value == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)); }
	}
	private string m_effect_1;
	public string effect_1 {
		get { return this.effect_1_value; }
	}
	private string effect_se_1_value{
		get { return m_effect_se_1 == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(m_effect_se_1)); }
		set { m_effect_se_1 = value == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)); }
	}
	private string m_effect_se_1;
	public string effect_se_1 {
		get { return this.effect_se_1_value; }
	}
	/// <summary>
	/// Slot 2 begins with the same ten-column layout and codec as slot 1, only the suffix differs.
	/// </summary>
	private string battle_condition_id_2_value{
		get { return m_battle_condition_id_2 == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(m_battle_condition_id_2)); }
		set { m_battle_condition_id_2 = value == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)); }
	}
	private string m_battle_condition_id_2;
	public string battle_condition_id_2 {
		get { return this.battle_condition_id_2_value; }
	}
	private string battle_action_id_2_value{
		get { return m_battle_action_id_2 == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(m_battle_action_id_2)); }
		set { m_battle_action_id_2 = value == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)); }
	}
	private string m_battle_action_id_2;
	public string battle_action_id_2 {
		get { return this.battle_action_id_2_value; }
	}
	private string motion_name_2_value{
		get { return m_motion_name_2 == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(m_motion_name_2)); }
		set { m_motion_name_2 = value == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)); }
	}
	private string m_motion_name_2;
	public string motion_name_2 {
		get { return this.motion_name_2_value; }
	}
	private string motion_se_2_value{
		get { return m_motion_se_2 == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(m_motion_se_2)); }
		set { m_motion_se_2 = value == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)); }
	}
	private string m_motion_se_2;
	public string motion_se_2 {
		get { return this.motion_se_2_value; }
	}
	private string action_start_2_value{
		get { return m_action_start_2 == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(m_action_start_2)); }
		set { m_action_start_2 = value == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)); }
	}
	private string m_action_start_2;
	public string action_start_2 {
		get { return this.action_start_2_value; }
	}
	private string start_se_2_value{
		get { return m_start_se_2 == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(m_start_se_2)); }
		set { m_start_se_2 = value == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)); }
	}
	private string m_start_se_2;
	public string start_se_2 {
		get { return this.start_se_2_value; }
	}
	private string action_effect_2_value{
		get { return m_action_effect_2 == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(m_action_effect_2)); }
		set { m_action_effect_2 = value == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)); }
	}
	private string m_action_effect_2;
	public string action_effect_2 {
		get { return this.action_effect_2_value; }
	}
	private string action_se_2_value{
		get { return m_action_se_2 == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(m_action_se_2)); }
		set { m_action_se_2 = value == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)); }
	}
	private string m_action_se_2;
	public string action_se_2 {
		get { return this.action_se_2_value; }
	}
	private string effect_2_value{
		get { return m_effect_2 == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(m_effect_2)); }
		set { m_effect_2 = value == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)); }
	}
	private string m_effect_2;
	public string effect_2 {
		get { return this.effect_2_value; }
	}
	private string effect_se_2_value{
		get { return m_effect_se_2 == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(m_effect_se_2)); }
		set { m_effect_se_2 = value == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)); }
	}
	private string m_effect_se_2;
	public string effect_se_2 {
		get { return this.effect_se_2_value; }
	}
	/// <summary>
	/// Slot 3 begins, with the same ten-column order as slots 1 and 2.
	/// </summary>
	private string battle_condition_id_3_value{
		get { return m_battle_condition_id_3 == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(m_battle_condition_id_3)); }
		set { m_battle_condition_id_3 = value == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)); }
	}
	private string m_battle_condition_id_3;
	public string battle_condition_id_3 {
		get { return this.battle_condition_id_3_value; }
	}
	private string battle_action_id_3_value{
		get { return m_battle_action_id_3 == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(m_battle_action_id_3)); }
		set { m_battle_action_id_3 = value == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)); }
	}
	private string m_battle_action_id_3;
	public string battle_action_id_3 {
		get { return this.battle_action_id_3_value; }
	}
	private string motion_name_3_value{
		get { return m_motion_name_3 == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(m_motion_name_3)); }
		set { m_motion_name_3 = value == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)); }
	}
	private string m_motion_name_3;
	public string motion_name_3 {
		get { return this.motion_name_3_value; }
	}
	private string motion_se_3_value{
		get { return m_motion_se_3 == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(m_motion_se_3)); }
		set { m_motion_se_3 = value == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)); }
	}
	private string m_motion_se_3;
	public string motion_se_3 {
		get { return this.motion_se_3_value; }
	}
	private string action_start_3_value{
		get { return m_action_start_3 == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(m_action_start_3)); }
		set { m_action_start_3 = value == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)); }
	}
	private string m_action_start_3;
	public string action_start_3 {
		get { return this.action_start_3_value; }
	}
	private string start_se_3_value{
		get { return m_start_se_3 == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(m_start_se_3)); }
		set { m_start_se_3 = value == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)); }
	}
	private string m_start_se_3;
	public string start_se_3 {
		get { return this.start_se_3_value; }
	}
	private string action_effect_3_value{
		get { return m_action_effect_3 == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(m_action_effect_3)); }
		set { m_action_effect_3 = value == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)); }
	}
	private string m_action_effect_3;
	public string action_effect_3 {
		get { return this.action_effect_3_value; }
	}
	private string action_se_3_value{
		get { return m_action_se_3 == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(m_action_se_3)); }
		set { m_action_se_3 = value == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)); }
	}
	private string m_action_se_3;
	public string action_se_3 {
		get { return this.action_se_3_value; }
	}
	private string effect_3_value{
		get { return m_effect_3 == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(m_effect_3)); }
		set { m_effect_3 = value == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)); }
	}
	private string m_effect_3;
	public string effect_3 {
		get { return this.effect_3_value; }
	}
	private string effect_se_3_value{
		get { return m_effect_se_3 == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(m_effect_se_3)); }
		set { m_effect_se_3 = value == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)); }
	}
	private string m_effect_se_3;
	public string effect_se_3 {
		get { return this.effect_se_3_value; }
	}
	/// <summary>
	/// Slot 4 begins. It is the last slot whose motion columns come before its action_start
	/// columns.
	/// </summary>
	private string battle_condition_id_4_value{
		get { return m_battle_condition_id_4 == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(m_battle_condition_id_4)); }
		set { m_battle_condition_id_4 = value == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)); }
	}
	private string m_battle_condition_id_4;
	public string battle_condition_id_4 {
		get { return this.battle_condition_id_4_value; }
	}
	private string battle_action_id_4_value{
		get { return m_battle_action_id_4 == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(m_battle_action_id_4)); }
		set { m_battle_action_id_4 = value == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)); }
	}
	private string m_battle_action_id_4;
	public string battle_action_id_4 {
		get { return this.battle_action_id_4_value; }
	}
	private string motion_name_4_value{
		get { return m_motion_name_4 == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(m_motion_name_4)); }
		set { m_motion_name_4 = value == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)); }
	}
	private string m_motion_name_4;
	public string motion_name_4 {
		get { return this.motion_name_4_value; }
	}
	private string motion_se_4_value{
		get { return m_motion_se_4 == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(m_motion_se_4)); }
		set { m_motion_se_4 = value == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)); }
	}
	private string m_motion_se_4;
	public string motion_se_4 {
		get { return this.motion_se_4_value; }
	}
	private string action_start_4_value{
		get { return m_action_start_4 == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(m_action_start_4)); }
		set { m_action_start_4 = value == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)); }
	}
	private string m_action_start_4;
	public string action_start_4 {
		get { return this.action_start_4_value; }
	}
	private string start_se_4_value{
		get { return m_start_se_4 == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(m_start_se_4)); }
		set { m_start_se_4 = value == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)); }
	}
	private string m_start_se_4;
	public string start_se_4 {
		get { return this.start_se_4_value; }
	}
	private string action_effect_4_value{
		get { return m_action_effect_4 == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(m_action_effect_4)); }
		set { m_action_effect_4 = value == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)); }
	}
	private string m_action_effect_4;
	public string action_effect_4 {
		get { return this.action_effect_4_value; }
	}
	private string action_se_4_value{
		get { return m_action_se_4 == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(m_action_se_4)); }
		set { m_action_se_4 = value == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)); }
	}
	private string m_action_se_4;
	public string action_se_4 {
		get { return this.action_se_4_value; }
	}
	private string effect_4_value{
		get { return m_effect_4 == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(m_effect_4)); }
		set { m_effect_4 = value == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)); }
	}
	private string m_effect_4;
	public string effect_4 {
		get { return this.effect_4_value; }
	}
	private string effect_se_4_value{
		get { return m_effect_se_4 == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(m_effect_se_4)); }
		set { m_effect_se_4 = value == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)); }
	}
	private string m_effect_se_4;
	public string effect_se_4 {
		get { return this.effect_se_4_value; }
	}
	/// <summary>
	/// Slot 5 begins. Unlike slots 1 to 4, its action_start and start_se columns come before
	/// motion_name and motion_se, and initialize and getCombinationData keep that same swapped
	/// order.
	/// </summary>
	private string battle_condition_id_5_value{
		get { return m_battle_condition_id_5 == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(m_battle_condition_id_5)); }
		set { m_battle_condition_id_5 = value == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)); }
	}
	private string m_battle_condition_id_5;
	public string battle_condition_id_5 {
		get { return this.battle_condition_id_5_value; }
	}
	private string battle_action_id_5_value{
		get { return m_battle_action_id_5 == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(m_battle_action_id_5)); }
		set { m_battle_action_id_5 = value == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)); }
	}
	private string m_battle_action_id_5;
	public string battle_action_id_5 {
		get { return this.battle_action_id_5_value; }
	}
	/// <summary>
	/// Declared ahead of motion_name_5, matching where action_start_5 sits in the parse order and
	/// in the output line for slot 5.
	/// </summary>
	private string action_start_5_value{
		get { return m_action_start_5 == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(m_action_start_5)); }
		set { m_action_start_5 = value == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)); }
	}
	private string m_action_start_5;
	public string action_start_5 {
		get { return this.action_start_5_value; }
	}
	private string start_se_5_value{
		get { return m_start_se_5 == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(m_start_se_5)); }
		set { m_start_se_5 = value == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)); }
	}
	private string m_start_se_5;
	public string start_se_5 {
		get { return this.start_se_5_value; }
	}
	/// <summary>
	/// Here motion_name_5 and motion_se_5 are the fifth and sixth columns of the slot, not the
	/// third and fourth as in slots 1 to 4.
	/// </summary>
	private string motion_name_5_value{
		get { return m_motion_name_5 == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(m_motion_name_5)); }
		set { m_motion_name_5 = value == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)); }
	}
	private string m_motion_name_5;
	public string motion_name_5 {
		get { return this.motion_name_5_value; }
	}
	private string motion_se_5_value{
		get { return m_motion_se_5 == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(m_motion_se_5)); }
		set { m_motion_se_5 = value == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)); }
	}
	private string m_motion_se_5;
	public string motion_se_5 {
		get { return this.motion_se_5_value; }
	}
	private string action_effect_5_value{
		get { return m_action_effect_5 == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(m_action_effect_5)); }
		set { m_action_effect_5 = value == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)); }
	}
	private string m_action_effect_5;
	public string action_effect_5 {
		get { return this.action_effect_5_value; }
	}
	private string action_se_5_value{
		get { return m_action_se_5 == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(m_action_se_5)); }
		set { m_action_se_5 = value == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)); }
	}
	private string m_action_se_5;
	public string action_se_5 {
		get { return this.action_se_5_value; }
	}
	private string effect_5_value{
		get { return m_effect_5 == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(m_effect_5)); }
		set { m_effect_5 = value == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)); }
	}
	private string m_effect_5;
	public string effect_5 {
		get { return this.effect_5_value; }
	}
	private string effect_se_5_value{
		get { return m_effect_se_5 == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(m_effect_se_5)); }
		set { m_effect_se_5 = value == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)); }
	}
	private string m_effect_se_5;
	public string effect_se_5 {
		get { return this.effect_se_5_value; }
	}
	/// <summary>
	/// Slot 6 begins and uses the same swapped order as slot 5: condition, action, action start and
	/// sound, motion and sound, action effect and sound, effect and sound.
	/// </summary>
	private string battle_condition_id_6_value{
		get { return m_battle_condition_id_6 == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(m_battle_condition_id_6)); }
		set { m_battle_condition_id_6 = value == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)); }
	}
	private string m_battle_condition_id_6;
	public string battle_condition_id_6 {
		get { return this.battle_condition_id_6_value; }
	}
	private string battle_action_id_6_value{
		get { return m_battle_action_id_6 == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(m_battle_action_id_6)); }
		set { m_battle_action_id_6 = value == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)); }
	}
	private string m_battle_action_id_6;
	public string battle_action_id_6 {
		get { return this.battle_action_id_6_value; }
	}
	/// <summary>
	/// Like slot 5, the action_start column comes before the motion columns here.
	/// </summary>
	private string action_start_6_value{
		get { return m_action_start_6 == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(m_action_start_6)); }
		set { m_action_start_6 = value == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)); }
	}
	private string m_action_start_6;
	public string action_start_6 {
		get { return this.action_start_6_value; }
	}
	private string start_se_6_value{
		get { return m_start_se_6 == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(m_start_se_6)); }
		set { m_start_se_6 = value == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)); }
	}
	private string m_start_se_6;
	public string start_se_6 {
		get { return this.start_se_6_value; }
	}
	private string motion_name_6_value{
		get { return m_motion_name_6 == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(m_motion_name_6)); }
		set { m_motion_name_6 = value == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)); }
	}
	private string m_motion_name_6;
	public string motion_name_6 {
		get { return this.motion_name_6_value; }
	}
	private string motion_se_6_value{
		get { return m_motion_se_6 == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(m_motion_se_6)); }
		set { m_motion_se_6 = value == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)); }
	}
	private string m_motion_se_6;
	public string motion_se_6 {
		get { return this.motion_se_6_value; }
	}
	private string action_effect_6_value{
		get { return m_action_effect_6 == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(m_action_effect_6)); }
		set { m_action_effect_6 = value == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)); }
	}
	private string m_action_effect_6;
	public string action_effect_6 {
		get { return this.action_effect_6_value; }
	}
	private string action_se_6_value{
		get { return m_action_se_6 == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(m_action_se_6)); }
		set { m_action_se_6 = value == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)); }
	}
	private string m_action_se_6;
	public string action_se_6 {
		get { return this.action_se_6_value; }
	}
	private string effect_6_value{
		get { return m_effect_6 == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(m_effect_6)); }
		set { m_effect_6 = value == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)); }
	}
	private string m_effect_6;
	public string effect_6 {
		get { return this.effect_6_value; }
	}
	/// <summary>
	/// Last column of the row. It is also the last one initialize parses and the last value written
	/// before the terminating semicolon.
	/// </summary>
	private string effect_se_6_value{
		get { return m_effect_se_6 == null ? null : Encoding.UTF8.GetString(Convert.FromBase64String(m_effect_se_6)); }
		set { m_effect_se_6 = value == null ? null : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)); }
	}
	private string m_effect_se_6;
	public string effect_se_6 {
		get { return this.effect_se_6_value; }
	}

	/// <summary>
	/// CSVの1行分のパラメータ配列からインスタンスを初期化.
	/// </summary>
	/// <param name="i_Data">CSVの1行分のパラメータ配列.</param>
	/// <returns>成否</returns>
	public override bool initialize(Dictionary<object,object> i_Data)
	{
		// A null dictionary is rejected before any column is touched, so the instance keeps
		// whatever values it already had.
		if(i_Data==null){
			return false;
		}

		// The local is seeded with the current decoded value before the call. Whatever string
		// _parse leaves in the ref argument, changed or not, is what gets stored afterwards.
		string _battle_id = this.battle_id_value;
		// The last argument is true only here and for battle_pattern_id; every slot column passes
		// false. If _parse returns false, initialize returns false straight away and the remaining
		// columns are not read.
		if(!_parse(ref _battle_id,i_Data,"battle_id",true)){
			return false;
		}

		// Storing through the private setter re-encodes the parsed string to Base64, or keeps null
		// as null. This assignment only runs after _parse has succeeded for this column.
		this.battle_id_value = _battle_id;

		// Columns are processed strictly in sequence. If a later column fails, the columns
		// assigned before it keep their new values and the ones after it keep their old ones, so a
		// false result can leave the instance partly updated.
		string _battle_pattern_id = this.battle_pattern_id_value;
		if(!_parse(ref _battle_pattern_id,i_Data,"battle_pattern_id",true)){
			return false;
		}

		this.battle_pattern_id_value = _battle_pattern_id;

		// Slot 1 starts here. From this column on, every call passes false as the last argument to
		// _parse.
		string _battle_condition_id_1 = this.battle_condition_id_1_value;
		if(!_parse(ref _battle_condition_id_1,i_Data,"battle_condition_id_1",false)){
			return false;
		}

		this.battle_condition_id_1_value = _battle_condition_id_1;

		string _battle_action_id_1 = this.battle_action_id_1_value;
		if(!_parse(ref _battle_action_id_1,i_Data,"battle_action_id_1",false)){
			return false;
		}

		this.battle_action_id_1_value = _battle_action_id_1;

		string _motion_name_1 = this.motion_name_1_value;
		if(!_parse(ref _motion_name_1,i_Data,"motion_name_1",false)){
			return false;
		}

		this.motion_name_1_value = _motion_name_1;

		string _motion_se_1 = this.motion_se_1_value;
		if(!_parse(ref _motion_se_1,i_Data,"motion_se_1",false)){
			return false;
		}

		this.motion_se_1_value = _motion_se_1;

		string _action_start_1 = this.action_start_1_value;
		if(!_parse(ref _action_start_1,i_Data,"action_start_1",false)){
			return false;
		}

		this.action_start_1_value = _action_start_1;

		string _start_se_1 = this.start_se_1_value;
		if(!_parse(ref _start_se_1,i_Data,"start_se_1",false)){
			return false;
		}

		this.start_se_1_value = _start_se_1;

		string _action_effect_1 = this.action_effect_1_value;
		if(!_parse(ref _action_effect_1,i_Data,"action_effect_1",false)){
			return false;
		}

		this.action_effect_1_value = _action_effect_1;

		string _action_se_1 = this.action_se_1_value;
		if(!_parse(ref _action_se_1,i_Data,"action_se_1",false)){
			return false;
		}

		this.action_se_1_value = _action_se_1;

		string _effect_1 = this.effect_1_value;
		if(!_parse(ref _effect_1,i_Data,"effect_1",false)){
			return false;
		}

		this.effect_1_value = _effect_1;

		string _effect_se_1 = this.effect_se_1_value;
		if(!_parse(ref _effect_se_1,i_Data,"effect_se_1",false)){
			return false;
		}

		this.effect_se_1_value = _effect_se_1;

		// Slot 2 uses the same ten-step read, parse and store sequence as slot 1, keyed by the
		// names with suffix 2.
		string _battle_condition_id_2 = this.battle_condition_id_2_value;
		if(!_parse(ref _battle_condition_id_2,i_Data,"battle_condition_id_2",false)){
			return false;
		}

		this.battle_condition_id_2_value = _battle_condition_id_2;

		string _battle_action_id_2 = this.battle_action_id_2_value;
		if(!_parse(ref _battle_action_id_2,i_Data,"battle_action_id_2",false)){
			return false;
		}

		this.battle_action_id_2_value = _battle_action_id_2;

		string _motion_name_2 = this.motion_name_2_value;
		if(!_parse(ref _motion_name_2,i_Data,"motion_name_2",false)){
			return false;
		}

		this.motion_name_2_value = _motion_name_2;

		string _motion_se_2 = this.motion_se_2_value;
		if(!_parse(ref _motion_se_2,i_Data,"motion_se_2",false)){
			return false;
		}

		this.motion_se_2_value = _motion_se_2;

		string _action_start_2 = this.action_start_2_value;
		if(!_parse(ref _action_start_2,i_Data,"action_start_2",false)){
			return false;
		}

		this.action_start_2_value = _action_start_2;

		string _start_se_2 = this.start_se_2_value;
		if(!_parse(ref _start_se_2,i_Data,"start_se_2",false)){
			return false;
		}

		this.start_se_2_value = _start_se_2;

		string _action_effect_2 = this.action_effect_2_value;
		if(!_parse(ref _action_effect_2,i_Data,"action_effect_2",false)){
			return false;
		}

		this.action_effect_2_value = _action_effect_2;

		string _action_se_2 = this.action_se_2_value;
		if(!_parse(ref _action_se_2,i_Data,"action_se_2",false)){
			return false;
		}

		this.action_se_2_value = _action_se_2;

		string _effect_2 = this.effect_2_value;
		if(!_parse(ref _effect_2,i_Data,"effect_2",false)){
			return false;
		}

		this.effect_2_value = _effect_2;

		string _effect_se_2 = this.effect_se_2_value;
		if(!_parse(ref _effect_se_2,i_Data,"effect_se_2",false)){
			return false;
		}

		this.effect_se_2_value = _effect_se_2;

		// Slot 3 follows the same order as slots 1 and 2.
		string _battle_condition_id_3 = this.battle_condition_id_3_value;
		if(!_parse(ref _battle_condition_id_3,i_Data,"battle_condition_id_3",false)){
			return false;
		}

		this.battle_condition_id_3_value = _battle_condition_id_3;

		string _battle_action_id_3 = this.battle_action_id_3_value;
		if(!_parse(ref _battle_action_id_3,i_Data,"battle_action_id_3",false)){
			return false;
		}

		this.battle_action_id_3_value = _battle_action_id_3;

		string _motion_name_3 = this.motion_name_3_value;
		if(!_parse(ref _motion_name_3,i_Data,"motion_name_3",false)){
			return false;
		}

		this.motion_name_3_value = _motion_name_3;

		string _motion_se_3 = this.motion_se_3_value;
		if(!_parse(ref _motion_se_3,i_Data,"motion_se_3",false)){
			return false;
		}

		this.motion_se_3_value = _motion_se_3;

		string _action_start_3 = this.action_start_3_value;
		if(!_parse(ref _action_start_3,i_Data,"action_start_3",false)){
			return false;
		}

		this.action_start_3_value = _action_start_3;

		string _start_se_3 = this.start_se_3_value;
		if(!_parse(ref _start_se_3,i_Data,"start_se_3",false)){
			return false;
		}

		this.start_se_3_value = _start_se_3;

		string _action_effect_3 = this.action_effect_3_value;
		if(!_parse(ref _action_effect_3,i_Data,"action_effect_3",false)){
			return false;
		}

		this.action_effect_3_value = _action_effect_3;

		string _action_se_3 = this.action_se_3_value;
		if(!_parse(ref _action_se_3,i_Data,"action_se_3",false)){
			return false;
		}

		this.action_se_3_value = _action_se_3;

		string _effect_3 = this.effect_3_value;
		if(!_parse(ref _effect_3,i_Data,"effect_3",false)){
			return false;
		}

		this.effect_3_value = _effect_3;

		string _effect_se_3 = this.effect_se_3_value;
		if(!_parse(ref _effect_se_3,i_Data,"effect_se_3",false)){
			return false;
		}

		this.effect_se_3_value = _effect_se_3;

		// Slot 4 follows the same order. Its keys run from battle_condition_id_4 to effect_se_4.
		string _battle_condition_id_4 = this.battle_condition_id_4_value;
		if(!_parse(ref _battle_condition_id_4,i_Data,"battle_condition_id_4",false)){
			return false;
		}

		this.battle_condition_id_4_value = _battle_condition_id_4;

		string _battle_action_id_4 = this.battle_action_id_4_value;
		if(!_parse(ref _battle_action_id_4,i_Data,"battle_action_id_4",false)){
			return false;
		}

		this.battle_action_id_4_value = _battle_action_id_4;

		string _motion_name_4 = this.motion_name_4_value;
		if(!_parse(ref _motion_name_4,i_Data,"motion_name_4",false)){
			return false;
		}

		this.motion_name_4_value = _motion_name_4;

		string _motion_se_4 = this.motion_se_4_value;
		if(!_parse(ref _motion_se_4,i_Data,"motion_se_4",false)){
			return false;
		}

		this.motion_se_4_value = _motion_se_4;

		string _action_start_4 = this.action_start_4_value;
		if(!_parse(ref _action_start_4,i_Data,"action_start_4",false)){
			return false;
		}

		this.action_start_4_value = _action_start_4;

		string _start_se_4 = this.start_se_4_value;
		if(!_parse(ref _start_se_4,i_Data,"start_se_4",false)){
			return false;
		}

		this.start_se_4_value = _start_se_4;

		string _action_effect_4 = this.action_effect_4_value;
		if(!_parse(ref _action_effect_4,i_Data,"action_effect_4",false)){
			return false;
		}

		this.action_effect_4_value = _action_effect_4;

		string _action_se_4 = this.action_se_4_value;
		if(!_parse(ref _action_se_4,i_Data,"action_se_4",false)){
			return false;
		}

		this.action_se_4_value = _action_se_4;

		string _effect_4 = this.effect_4_value;
		if(!_parse(ref _effect_4,i_Data,"effect_4",false)){
			return false;
		}

		this.effect_4_value = _effect_4;

		string _effect_se_4 = this.effect_se_4_value;
		if(!_parse(ref _effect_se_4,i_Data,"effect_se_4",false)){
			return false;
		}

		this.effect_se_4_value = _effect_se_4;

		// Slot 5 starts. After the condition and action ids, the next keys read are action_start_5
		// and start_se_5, then motion_name_5 and motion_se_5.
		string _battle_condition_id_5 = this.battle_condition_id_5_value;
		if(!_parse(ref _battle_condition_id_5,i_Data,"battle_condition_id_5",false)){
			return false;
		}

		this.battle_condition_id_5_value = _battle_condition_id_5;

		string _battle_action_id_5 = this.battle_action_id_5_value;
		if(!_parse(ref _battle_action_id_5,i_Data,"battle_action_id_5",false)){
			return false;
		}

		this.battle_action_id_5_value = _battle_action_id_5;

		// Reading action_start_5 before motion_name_5 matches the order these columns take in
		// getCombinationData, so the parse order and the output order stay aligned.
		string _action_start_5 = this.action_start_5_value;
		if(!_parse(ref _action_start_5,i_Data,"action_start_5",false)){
			return false;
		}

		this.action_start_5_value = _action_start_5;

		string _start_se_5 = this.start_se_5_value;
		if(!_parse(ref _start_se_5,i_Data,"start_se_5",false)){
			return false;
		}

		this.start_se_5_value = _start_se_5;

		string _motion_name_5 = this.motion_name_5_value;
		if(!_parse(ref _motion_name_5,i_Data,"motion_name_5",false)){
			return false;
		}

		this.motion_name_5_value = _motion_name_5;

		string _motion_se_5 = this.motion_se_5_value;
		if(!_parse(ref _motion_se_5,i_Data,"motion_se_5",false)){
			return false;
		}

		this.motion_se_5_value = _motion_se_5;

		string _action_effect_5 = this.action_effect_5_value;
		if(!_parse(ref _action_effect_5,i_Data,"action_effect_5",false)){
			return false;
		}

		this.action_effect_5_value = _action_effect_5;

		string _action_se_5 = this.action_se_5_value;
		if(!_parse(ref _action_se_5,i_Data,"action_se_5",false)){
			return false;
		}

		this.action_se_5_value = _action_se_5;

		string _effect_5 = this.effect_5_value;
		if(!_parse(ref _effect_5,i_Data,"effect_5",false)){
			return false;
		}

		this.effect_5_value = _effect_5;

		string _effect_se_5 = this.effect_se_5_value;
		if(!_parse(ref _effect_se_5,i_Data,"effect_se_5",false)){
			return false;
		}

		this.effect_se_5_value = _effect_se_5;

		// Slot 6 starts and follows the same swapped order as slot 5.
		string _battle_condition_id_6 = this.battle_condition_id_6_value;
		if(!_parse(ref _battle_condition_id_6,i_Data,"battle_condition_id_6",false)){
			return false;
		}

		this.battle_condition_id_6_value = _battle_condition_id_6;

		string _battle_action_id_6 = this.battle_action_id_6_value;
		if(!_parse(ref _battle_action_id_6,i_Data,"battle_action_id_6",false)){
			return false;
		}

		this.battle_action_id_6_value = _battle_action_id_6;

		// As in slot 5, the action_start and start_se keys are read before the motion keys.
		string _action_start_6 = this.action_start_6_value;
		if(!_parse(ref _action_start_6,i_Data,"action_start_6",false)){
			return false;
		}

		this.action_start_6_value = _action_start_6;

		string _start_se_6 = this.start_se_6_value;
		if(!_parse(ref _start_se_6,i_Data,"start_se_6",false)){
			return false;
		}

		this.start_se_6_value = _start_se_6;

		string _motion_name_6 = this.motion_name_6_value;
		if(!_parse(ref _motion_name_6,i_Data,"motion_name_6",false)){
			return false;
		}

		this.motion_name_6_value = _motion_name_6;

		string _motion_se_6 = this.motion_se_6_value;
		if(!_parse(ref _motion_se_6,i_Data,"motion_se_6",false)){
			return false;
		}

		this.motion_se_6_value = _motion_se_6;

		string _action_effect_6 = this.action_effect_6_value;
		if(!_parse(ref _action_effect_6,i_Data,"action_effect_6",false)){
			return false;
		}

		this.action_effect_6_value = _action_effect_6;

		string _action_se_6 = this.action_se_6_value;
		if(!_parse(ref _action_se_6,i_Data,"action_se_6",false)){
			return false;
		}

		this.action_se_6_value = _action_se_6;

		string _effect_6 = this.effect_6_value;
		if(!_parse(ref _effect_6,i_Data,"effect_6",false)){
			return false;
		}

		this.effect_6_value = _effect_6;

		// Final column. If its _parse call fails, all 61 earlier columns have already been
		// updated.
		string _effect_se_6 = this.effect_se_6_value;
		if(!_parse(ref _effect_se_6,i_Data,"effect_se_6",false)){
			return false;
		}

		this.effect_se_6_value = _effect_se_6;

		// True is returned only after all 62 columns have parsed and been stored without a false
		// result from _parse.
		return true;
	}

	/// <summary>
	/// インスタンスが持つパラメータ全てをCSV形式の1行にして返す
	/// </summary>
	/// <returns>CSV形式の1行</returns>
	public string getCombinationData()
	{
		// The whole line is built by string concatenation inside a single Append call, so the
		// builder receives one finished string.
		StringBuilder _Builder = new StringBuilder();
		// Writes the decoded value of each of the 62 columns in declaration order, with a comma
		// between neighbours and a semicolon at the end: 61 commas for a full row. A null column
		// becomes an empty string when concatenated, giving two adjacent commas. Values are
		// written as they are, with no quoting. Slots 5 and 6 place action_start and start_se
		// before motion_name and motion_se, matching initialize.
		return _Builder
		.Append(battle_id_value + "," + battle_pattern_id_value + "," + battle_condition_id_1_value + "," + battle_action_id_1_value + "," + motion_name_1_value + "," + motion_se_1_value + "," + action_start_1_value + "," + start_se_1_value + "," + action_effect_1_value + "," + action_se_1_value + "," + effect_1_value + "," + effect_se_1_value + "," + battle_condition_id_2_value + "," + battle_action_id_2_value + "," + motion_name_2_value + "," + motion_se_2_value + "," + action_start_2_value + "," + start_se_2_value + "," + action_effect_2_value + "," + action_se_2_value + "," + effect_2_value + "," + effect_se_2_value + "," + battle_condition_id_3_value + "," + battle_action_id_3_value + "," + motion_name_3_value + "," + motion_se_3_value + "," + action_start_3_value + "," + start_se_3_value + "," + action_effect_3_value + "," + action_se_3_value + "," + effect_3_value + "," + effect_se_3_value + "," + battle_condition_id_4_value + "," + battle_action_id_4_value + "," + motion_name_4_value + "," + motion_se_4_value + "," + action_start_4_value + "," + start_se_4_value + "," + action_effect_4_value + "," + action_se_4_value + "," + effect_4_value + "," + effect_se_4_value + "," + battle_condition_id_5_value + "," + battle_action_id_5_value + "," + action_start_5_value + "," + start_se_5_value + "," + motion_name_5_value + "," + motion_se_5_value + "," + action_effect_5_value + "," + action_se_5_value + "," + effect_5_value + "," + effect_se_5_value + "," + battle_condition_id_6_value + "," + battle_action_id_6_value + "," + action_start_6_value + "," + start_se_6_value + "," + motion_name_6_value + "," + motion_se_6_value + "," + action_effect_6_value + "," + action_se_6_value + "," + effect_6_value + "," + effect_se_6_value + ";")
		.ToString();
	}
}
