/*
 * Holds one garage time record of seven integers read from a dictionary row: an ID, a type, a
 * table type, an item type, an item kind, an item rarity and a return time. No value is kept in
 * plain form. Some fields are XORed with a fixed constant and others are complemented and then
 * XORed, and the dec_ properties convert on every read and write. initialize fills the fields in
 * declaration order, and getCombinationData prints them in the same order.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class NR_parts_mst_garage_time : NR_Base_parts
{

	//. @brief 帰還時間ID 
	private int m_enc_garage_time_id;
	/// <summary>
	/// Storing the item_kind constant itself makes the getter return constant ^ constant = 0, so a
	/// new instance reads item_kind as 0. The other six fields start from a stored 0, which decodes
	/// to a non-zero value.
	/// </summary>
	public NR_parts_mst_garage_time () {
		this.m_enc_item_kind = -1110199284;
	}
	private int dec_garage_time_id {
		get {
			// This is a plain XOR: writing 5 stores -835662374 ^ 5, and reading applies the same
			// XOR again to return 5.
			return -835662374 ^ (this.m_enc_garage_time_id);
		}
		set {
			this.m_enc_garage_time_id = -835662374 ^ (value);
		}
	}
	private int m_garage_time_id {
		get {
			{
				return this.dec_garage_time_id;
			}
		}
		set {
			this.dec_garage_time_id = value;
		}
	}

	public int garage_time_id {
		get { return this.m_garage_time_id; }
	}
	//. @brief 種別 
	private int m_enc_type;
	private int dec_type {
		get {
			// ~(-28351759 ^ stored) and -28351759 ^ ~value invert each other for every int,
			// because ~ and XOR with a constant each undo themselves and can be applied in either
			// order.
			return ~(-28351759 ^ (this.m_enc_type));
		}
		set {
			this.m_enc_type = -28351759 ^ ~(value);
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
	//. @brief テーブル種別 
	private int m_enc_table_type;
	private int dec_table_type {
		get {
			return ~(-1299235689 ^ (this.m_enc_table_type));
		}
		set {
			this.m_enc_table_type = -1299235689 ^ ~(value);
		}
	}
	private int m_table_type {
		get {
			{
				return this.dec_table_type;
			}
		}
		set {
			this.dec_table_type = value;
		}
	}

	public int table_type {
		get { return this.m_table_type; }
	}
	//. @brief 所持品種別ID 
	private int m_enc_item_type;
	private int dec_item_type {
		get {
			return ~(1408738118 ^ (this.m_enc_item_type));
		}
		set {
			this.m_enc_item_type = 1408738118 ^ ~(value);
		}
	}
	private int m_item_type {
		get {
			{
				return this.dec_item_type;
			}
		}
		set {
			this.dec_item_type = value;
		}
	}

	public int item_type {
		get { return this.m_item_type; }
	}
	//. @brief 所持品ID 
	private int m_enc_item_kind;
	private int dec_item_kind {
		get {
			// This is a plain XOR like the ID, which is why the constructor can zero the decoded
			// item_kind by storing this same constant.
			return -1110199284 ^ (this.m_enc_item_kind);
		}
		set {
			this.m_enc_item_kind = -1110199284 ^ (value);
		}
	}
	private int m_item_kind {
		get {
			{
				return this.dec_item_kind;
			}
		}
		set {
			this.dec_item_kind = value;
		}
	}

	public int item_kind {
		get { return this.m_item_kind; }
	}
	//. @brief レア度種別 
	private int m_enc_item_rarity;
	private int dec_item_rarity {
		get {
			// Any int round-trips here, because the setter and getter apply the same XOR with
			// 1759150367.
			return 1759150367 ^ (this.m_enc_item_rarity);
		}
		set {
			this.m_enc_item_rarity = 1759150367 ^ (value);
		}
	}
	private int m_item_rarity {
		get {
			{
				return this.dec_item_rarity;
			}
		}
		set {
			this.dec_item_rarity = value;
		}
	}

	public int item_rarity {
		get { return this.m_item_rarity; }
	}
	//. @brief 帰還時間 
	private int m_enc_out_time;
	private int dec_out_time {
		get {
			// The getter returns exactly the integer that initialize last wrote, after undoing the
			// complement and XOR.
			return ~(1221831378 ^ (this.m_enc_out_time));
		}
		set {
			this.m_enc_out_time = 1221831378 ^ ~(value);
		}
	}
	private int m_out_time {
		get {
			{
				return this.dec_out_time;
			}
		}
		set {
			this.dec_out_time = value;
		}
	}

	public int out_time {
		get { return this.m_out_time; }
	}

	//. データを初期化する 
	public override bool initialize (Dictionary<object,object> i_Data)
	{
		// A null row returns false before any field changes.
		if (i_Data == null) {
			return false;
		}
		int _tmp_intValue;
		// The current decoded value seeds the ref argument, so if _parse leaves it alone the field
		// keeps what it had. Each of the seven keys goes through the same read, parse and
		// write-back steps, and the first failure returns false.
		_tmp_intValue = dec_garage_time_id;
		if (!this._parse (ref _tmp_intValue, i_Data, "garage_time_id")) {
			return false;
		}
		dec_garage_time_id = _tmp_intValue;
		int _tmp_intValue1;
		_tmp_intValue1 = dec_type;
		if (!this._parse (ref _tmp_intValue1, i_Data, "type")) {
			return false;
		}
		dec_type = _tmp_intValue1;
		int _tmp_intValue2;
		_tmp_intValue2 = dec_table_type;
		if (!this._parse (ref _tmp_intValue2, i_Data, "table_type")) {
			return false;
		}
		dec_table_type = _tmp_intValue2;
		int _tmp_intValue3;
		_tmp_intValue3 = dec_item_type;
		if (!this._parse (ref _tmp_intValue3, i_Data, "item_type")) {
			return false;
		}
		dec_item_type = _tmp_intValue3;
		int _tmp_intValue4;
		_tmp_intValue4 = dec_item_kind;
		if (!this._parse (ref _tmp_intValue4, i_Data, "item_kind")) {
			return false;
		}
		dec_item_kind = _tmp_intValue4;
		int _tmp_intValue5;
		_tmp_intValue5 = dec_item_rarity;
		if (!this._parse (ref _tmp_intValue5, i_Data, "item_rarity")) {
			return false;
		}
		dec_item_rarity = _tmp_intValue5;
		int _tmp_intValue6;
		_tmp_intValue6 = dec_out_time;
		if (!this._parse (ref _tmp_intValue6, i_Data, "out_time")) {
			return false;
		}
		dec_out_time = _tmp_intValue6;
		return true;
	}
        public string getCombinationData()
		{
			System.Text.StringBuilder builder = new System.Text.StringBuilder ();
			// If the fields decode to 1, 2, 3, 4, 0, 5 and 60, the result is "1,2,3,4,0,5,60;".
			return builder.Append (dec_garage_time_id + "," + dec_type + "," + dec_table_type + "," + dec_item_type + "," + dec_item_kind + "," + dec_item_rarity + "," + dec_out_time + ";").ToString ();
		}
 
}
