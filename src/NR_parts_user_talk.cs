/*
 * Turns one user talk record, delivered as an object-keyed dictionary, into a serializable
 * NR_Base_parts object. initialize passes each key through the base class's _parse and stores the
 * result through a private p_ property, which masks it into an f_ field. The public getter-only
 * properties unmask on every read, and getCombinationData joins those read values into one
 * delimited line.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class NR_parts_user_talk : NR_Base_parts {
	/** 会話ID */
	private long p_user_talk_id { get {return ~(-710167464L ^ f_user_talk_id);} set {f_user_talk_id = -710167464L ^ ~value;} }
	private long m_user_talk_id { get { return p_user_talk_id; } set { p_user_talk_id = value; } } /** 会話ID */
	public long user_talk_id { get { return p_user_talk_id; } } /** 会話ID */
	/** ユーザID */
	private long p_user_id { get {return ~(755809313L ^ f_user_id);} set {f_user_id = 755809313L ^ ~value;} }
	private long m_user_id { get { return p_user_id; } set { p_user_id = value; } } /** ユーザID */
	public long user_id { get { return p_user_id; } } /** ユーザID */
	/** Guest ID */
	private string p_guest_id { get {return f_guest_id != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(f_guest_id)) : null;} set {f_guest_id = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;} }
	private string m_guest_id { get { return p_guest_id; } set { p_guest_id = value; } } /** Guest ID */
	public string guest_id { get { return p_guest_id; } } /** Guest ID */
	/** トークID */
	private string p_talk_id { get {return f_talk_id != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(f_talk_id)) : null;} set {f_talk_id = value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(value)) : null;} }
	private string m_talk_id { get { return p_talk_id; } set { p_talk_id = value; } } /** トークID */
	public string talk_id { get { return p_talk_id; } } /** トークID */
	/** 既読フラグ */
	private int p_is_check { get {return 156962284 ^ f_is_check;} set {f_is_check = 156962284 ^ value;} }
	private int m_is_check { get { return p_is_check; } set { p_is_check = value; } } /** 既読フラグ */
	public int is_check { get { return p_is_check; } } /** 既読フラグ */
	/** 非表示フラグ */
	private int p_is_close { get {return ~f_is_close;} set {f_is_close = ~value;} }
	private int m_is_close { get { return p_is_close; } set { p_is_close = value; } } /** 非表示フラグ */
	public int is_close { get { return p_is_close; } } /** 非表示フラグ */
	
	/// <summary>
	/// None of these fields holds the plain value. The longs and ints are XORed with a constant,
	/// bit-complemented, or both, and the strings hold Base64 of their UTF-8 bytes. Each p_
	/// property applies the inverse, so write only through p_.
	/// </summary>
	private long f_user_talk_id;
	private long f_user_id;
	private string f_guest_id;
	private string f_talk_id;
	/// <summary>
	/// Starts at its own XOR constant so is_check reads 0 (156962284 ^ 156962284); likewise ~(-1)
	/// makes is_close read 0.
	/// </summary>
	private int f_is_check = 156962284;
	private int f_is_close = -1;
	/// <summary>
	/// Each block seeds value with the current decoded value, lets _parse update it from its key,
	/// and stores it through p_. The first failing key returns false, and fields handled before it
	/// stay overwritten.
	/// </summary>
	public override bool initialize( Dictionary<object, object> i_Data ) {
		if( i_Data == null ) {
			return false;
		}
		// user_talk_idを変換
		{
			long value = user_talk_id;
			if( !_parse( ref value, i_Data, "user_talk_id" ) ) {
				return false;
			}
			p_user_talk_id = value;
		}
		// user_idを変換
		{
			long value = user_id;
			if( !_parse( ref value, i_Data, "user_id" ) ) {
				return false;
			}
			p_user_id = value;
		}
		// guest_idを変換
		{
			string value = guest_id;
			if( !_parse( ref value, i_Data, "guest_id", true ) ) {
				return false;
			}
			p_guest_id = value;
		}
		// talk_idを変換
		{
			string value = talk_id;
			if( !_parse( ref value, i_Data, "talk_id", true ) ) {
				return false;
			}
			p_talk_id = value;
		}
		// is_checkを変換
		{
			int value = is_check;
			if( !_parse( ref value, i_Data, "is_check" ) ) {
				return false;
			}
			p_is_check = value;
		}
		// is_closeを変換
		{
			int value = is_close;
			if( !_parse( ref value, i_Data, "is_close" ) ) {
				return false;
			}
			p_is_close = value;
		}
		return true;
	}

	/// <summary>
	/// Null strings become empty slots. For example, ids 5 and 7, guest_id null, talk_id "a",
	/// is_check 1 and is_close 0 give "5,7,,a,1,0;".
	/// </summary>
	public string getCombinationData() {
		System.Text.StringBuilder sb = new System.Text.StringBuilder ();
		return sb.Append (user_talk_id).Append (",").Append (user_id).Append (",").Append (guest_id == null ? "" : guest_id).Append (",").Append (talk_id == null ? "" : talk_id).Append (",").Append (is_check).Append (",").Append (is_close).Append (";").ToString ();
	}
}
