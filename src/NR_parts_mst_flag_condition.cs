/*
 * Holds one flag condition record read from a dictionary row by initialize: a string ID, an
 * integer type and a string description. The strings are stored as Base64 of their UTF-8 bytes and
 * the integer as its bitwise complement. getCombinationData writes the decoded values back out as
 * one line.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class NR_parts_mst_flag_condition : NR_Base_parts
{

	//. @brief フラグ判定ID 
	private string m_enc_flag_condition_id;
	public NR_parts_mst_flag_condition () {
		this.m_enc_flag_condition_id = null;
		this.m_enc_description = null;
	}
	private string dec_flag_condition_id {
		get {
			return this.m_enc_flag_condition_id != null ? System.Text.Encoding.UTF8.GetString (System.Convert.FromBase64String (this.m_enc_flag_condition_id)) : null;
		}
		set {
			string tmp;
			tmp = value;
			this.m_enc_flag_condition_id = tmp != null ? System.Convert.ToBase64String (System.Text.Encoding.UTF8.GetBytes (tmp)) : null;
		}
	}
	private string m_flag_condition_id {
		get {
			{
				return this.dec_flag_condition_id;
			}
		}
		set {
			this.dec_flag_condition_id = value;
		}
	}

	public string flag_condition_id {
		get { return this.m_flag_condition_id; }
	}
	//. @brief 判定タイプ 
	private int m_enc_type;
	/// <summary>
	/// The integer is stored as its complement, so type 2 is kept as -3 and ~(-3) gives 2 back. A
	/// new instance, whose stored field is 0, reads as type -1.
	/// </summary>
	private int dec_type {
		get {
			return ~(this.m_enc_type);
		}
		set {
			this.m_enc_type = ~(value);
		}
	}
	private int m_type {
		get {
			{
				return this.dec_type;
			}
		}
		set {
			this.dec_type = value;
		}
	}

	public int type {
		get { return this.m_type; }
	}
	//. @brief 判定説明 
	private string m_enc_description;
	private string dec_description {
		get {
			return this.m_enc_description != null ? System.Text.Encoding.UTF8.GetString (System.Convert.FromBase64String (this.m_enc_description)) : null;
		}
		set {
			string tmp;
			tmp = value;
			this.m_enc_description = tmp != null ? System.Convert.ToBase64String (System.Text.Encoding.UTF8.GetBytes (tmp)) : null;
		}
	}
	private string m_description {
		get {
			{
				return this.dec_description;
			}
		}
		set {
			this.dec_description = value;
		}
	}

	public string description {
		get { return this.m_description; }
	}

	//. データを初期化する 
	public override bool initialize (Dictionary<object,object> i_Data)
	{
		// Returns false on a null row or on the first key that _parse rejects; fields handled
		// before that failure keep their new values.
		if (i_Data == null) {
			return false;
		}
		string _tmp_strValue;
		_tmp_strValue = dec_flag_condition_id;
		if (!this._parse (ref _tmp_strValue, i_Data, "flag_condition_id", true)) {
			return false;
		}
		dec_flag_condition_id = _tmp_strValue;
		int _tmp_intValue;
		_tmp_intValue = dec_type;
		// The integer overload of _parse takes no fourth argument, unlike the calls for the two
		// string keys.
		if (!this._parse (ref _tmp_intValue, i_Data, "type")) {
			return false;
		}
		dec_type = _tmp_intValue;
		string _tmp_strValue1;
		_tmp_strValue1 = dec_description;
		if (!this._parse (ref _tmp_strValue1, i_Data, "description", true)) {
			return false;
		}
		dec_description = _tmp_strValue1;
		return true;
	}
        public string getCombinationData()
		{
			System.Text.StringBuilder builder = new System.Text.StringBuilder ();
			// The type is written in decimal between the two strings, so ID "C1", type 2 and
			// description "x" give "C1,2,x;".
			return builder.Append (dec_flag_condition_id + "," + dec_type + "," + dec_description + ";").ToString ();
		}
 
}
