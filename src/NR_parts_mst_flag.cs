/*
 * Holds one flag record of five strings read from a dictionary row: its own ID, the ID of a flag
 * condition, and three comparison values. Each value is kept only as Base64 of its UTF-8 bytes.
 * The private dec_ properties encode on write and decode on read, the m_ properties forward to
 * them, and the public getters forward to those. initialize is the only shown path that writes the
 * fields, and getCombinationData joins the decoded values into one delimited line.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class NR_parts_mst_flag : NR_Base_parts
{

	//. @brief フラグID 
	private string m_enc_flag_id;
	/// <summary>
	/// Every encoded field starts null, and the dec_ getters read that back as null instead of
	/// trying to decode it.
	/// </summary>
	public NR_parts_mst_flag () {
		this.m_enc_flag_id = null;
		this.m_enc_flag_condition_id = null;
		this.m_enc_val_1 = null;
		this.m_enc_val_2 = null;
		this.m_enc_val_3 = null;
	}
	/// <summary>
	/// Reading decodes Base64 and then UTF-8, so "ab" stored as "YWI=" comes back as "ab"; null
	/// passes through unchanged in both directions.
	/// </summary>
	private string dec_flag_id {
		get {
			return this.m_enc_flag_id != null ? System.Text.Encoding.UTF8.GetString (System.Convert.FromBase64String (this.m_enc_flag_id)) : null;
		}
		set {
			string tmp;
			tmp = value;
			this.m_enc_flag_id = tmp != null ? System.Convert.ToBase64String (System.Text.Encoding.UTF8.GetBytes (tmp)) : null;
		}
	}
	private string m_flag_id {
		get {
			{
				return this.dec_flag_id;
			}
		}
		set {
			this.dec_flag_id = value;
		}
	}

	/// <summary>
	/// This getter is read-only from outside, so the value changes only when initialize writes
	/// through dec_flag_id.
	/// </summary>
	public string flag_id {
		get { return this.m_flag_id; }
	}


	//. @brief 対象フラグ条件ID 
	private string m_enc_flag_condition_id;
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
	//. @brief 比較値１ 
	private string m_enc_val_1;
	private string dec_val_1 {
		get {
			return this.m_enc_val_1 != null ? System.Text.Encoding.UTF8.GetString (System.Convert.FromBase64String (this.m_enc_val_1)) : null;
		}
		set {
			string tmp;
			tmp = value;
			this.m_enc_val_1 = tmp != null ? System.Convert.ToBase64String (System.Text.Encoding.UTF8.GetBytes (tmp)) : null;
		}
	}
	private string m_val_1 {
		get {
			{
				return this.dec_val_1;
			}
		}
		set {
			this.dec_val_1 = value;
		}
	}

	public string val_1 {
		get { return this.m_val_1; }
	}
	//. @brief 比較値２ 
	private string m_enc_val_2;
	private string dec_val_2 {
		get {
			return this.m_enc_val_2 != null ? System.Text.Encoding.UTF8.GetString (System.Convert.FromBase64String (this.m_enc_val_2)) : null;
		}
		set {
			string tmp;
			tmp = value;
			this.m_enc_val_2 = tmp != null ? System.Convert.ToBase64String (System.Text.Encoding.UTF8.GetBytes (tmp)) : null;
		}
	}
	private string m_val_2 {
		get {
			{
				return this.dec_val_2;
			}
		}
		set {
			this.dec_val_2 = value;
		}
	}

	public string val_2 {
		get { return this.m_val_2; }
	}
	//. @brief 比較値３ 
	private string m_enc_val_3;
	private string dec_val_3 {
		get {
			return this.m_enc_val_3 != null ? System.Text.Encoding.UTF8.GetString (System.Convert.FromBase64String (this.m_enc_val_3)) : null;
		}
		set {
			string tmp;
			tmp = value;
			this.m_enc_val_3 = tmp != null ? System.Convert.ToBase64String (System.Text.Encoding.UTF8.GetBytes (tmp)) : null;
		}
	}
	private string m_val_3 {
		get {
			{
				return this.dec_val_3;
			}
		}
		set {
			this.dec_val_3 = value;
		}
	}

	public string val_3 {
		get { return this.m_val_3; }
	}

	//. データを初期化する 
	public override bool initialize (Dictionary<object,object> i_Data)
	{
		// A null row is rejected before any field is touched, so all five fields keep their prior
		// values.
		if (i_Data == null) {
			return false;
		}
		string _tmp_strValue;
		// The current decoded value goes in by ref, so whatever _parse leaves in the variable is
		// what gets re-encoded. The same read, parse and write-back steps repeat for every key.
		_tmp_strValue = dec_flag_id;
		// The first key that fails ends the method with false, so fields handled before it stay
		// updated and later ones stay unchanged. The two ID keys pass true as the last argument,
		// while the three val_ keys pass false.
		if (!this._parse (ref _tmp_strValue, i_Data, "flag_id", true)) {
			return false;
		}
		dec_flag_id = _tmp_strValue;
		string _tmp_strValue1;
		_tmp_strValue1 = dec_flag_condition_id;
		if (!this._parse (ref _tmp_strValue1, i_Data, "flag_condition_id", true)) {
			return false;
		}
		dec_flag_condition_id = _tmp_strValue1;
		string _tmp_strValue2;
		_tmp_strValue2 = dec_val_1;
		if (!this._parse (ref _tmp_strValue2, i_Data, "val_1", false)) {
			return false;
		}
		dec_val_1 = _tmp_strValue2;
		string _tmp_strValue3;
		_tmp_strValue3 = dec_val_2;
		if (!this._parse (ref _tmp_strValue3, i_Data, "val_2", false)) {
			return false;
		}
		dec_val_2 = _tmp_strValue3;
		string _tmp_strValue4;
		_tmp_strValue4 = dec_val_3;
		if (!this._parse (ref _tmp_strValue4, i_Data, "val_3", false)) {
			return false;
		}
		dec_val_3 = _tmp_strValue4;
		return true;
	}
        public string getCombinationData()
		{
			System.Text.StringBuilder builder = new System.Text.StringBuilder ();
			// Null values become empty text in the concatenation, so flag_id "F1",
			// flag_condition_id "C1" and null val_1 to val_3 give "F1,C1,,,;". The StringBuilder
			// receives the already joined string in a single Append.
			return builder.Append (dec_flag_id + "," + dec_flag_condition_id + "," + dec_val_1 + "," + dec_val_2 + "," + dec_val_3 + ";").ToString ();
		}
 
}
