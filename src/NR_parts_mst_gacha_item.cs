/*
 * Holds one gacha item record filled in order from a dictionary row by initialize: four integers
 * (item ID, rarity, rate and a validity flag) and two string IDs. Strings are stored as Base64 of
 * their UTF-8 bytes. Each integer is stored complemented, and three of them are also XORed with a
 * fixed per-field constant; the dec_ getters undo this on every read. getCombinationData writes
 * all six decoded values as one comma-separated line.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class NR_parts_mst_gacha_item : NR_Base_parts
{

	//. @brief ガチャアイテムID 
	private int m_enc_gacha_item_id;
	/// <summary>
	/// Sets the stored form of is_valid to -2, which decodes as ~(-2) = 1. The other integer fields
	/// keep a stored 0, which does not decode to 0.
	/// </summary>
	public NR_parts_mst_gacha_item () {
		this.m_enc_gacha_detail_id = null;
		this.m_enc_item_id = null;
		this.m_enc_is_valid = -2;
	}
	private int dec_gacha_item_id {
		get {
			// Writing stores 1043137537 ^ ~value and reading computes ~(1043137537 ^ stored).
			// Because XOR with the same constant cancels and ~ undoes itself, the two steps are
			// exact inverses for every int, including negatives.
			return ~(1043137537 ^ (this.m_enc_gacha_item_id));
		}
		set {
			this.m_enc_gacha_item_id = 1043137537 ^ ~(value);
		}
	}
	private int m_gacha_item_id {
		get {
			{
				return this.dec_gacha_item_id;
			}
		}
		set {
			this.dec_gacha_item_id = value;
		}
	}

	public int gacha_item_id {
		get { return this.m_gacha_item_id; }
	}
	//. @brief ガチャ抽選ID 
	private string m_enc_gacha_detail_id;
	private string dec_gacha_detail_id {
		get {
			return this.m_enc_gacha_detail_id != null ? System.Text.Encoding.UTF8.GetString (System.Convert.FromBase64String (this.m_enc_gacha_detail_id)) : null;
		}
		set {
			string tmp;
			tmp = value;
			this.m_enc_gacha_detail_id = tmp != null ? System.Convert.ToBase64String (System.Text.Encoding.UTF8.GetBytes (tmp)) : null;
		}
	}
	private string m_gacha_detail_id {
		get {
			{
				return this.dec_gacha_detail_id;
			}
		}
		set {
			this.dec_gacha_detail_id = value;
		}
	}

	public string gacha_detail_id {
		get { return this.m_gacha_detail_id; }
	}
	//. @brief レア度 
	private int m_enc_rarity;
	/// <summary>
	/// This uses the same scheme as the item ID with its own constant. The getter and setter must
	/// use the identical constant, or every read stops matching what was written.
	/// </summary>
	private int dec_rarity {
		get {
			return ~( -1300061731 ^ (this.m_enc_rarity));
		}
		set {
			this.m_enc_rarity = -1300061731 ^ ~(value);
		}
	}
	private int m_rarity {
		get {
			{
				return this.dec_rarity;
			}
		}
		set {
			this.dec_rarity = value;
		}
	}

	public int rarity {
		get { return this.m_rarity; }
	}
	//. @brief アイテムID 
	private string m_enc_item_id;
	private string dec_item_id {
		get {
			return this.m_enc_item_id != null ? System.Text.Encoding.UTF8.GetString (System.Convert.FromBase64String (this.m_enc_item_id)) : null;
		}
		set {
			string tmp;
			tmp = value;
			this.m_enc_item_id = tmp != null ? System.Convert.ToBase64String (System.Text.Encoding.UTF8.GetBytes (tmp)) : null;
		}
	}
	private string m_item_id {
		get {
			{
				return this.dec_item_id;
			}
		}
		set {
			this.dec_item_id = value;
		}
	}

	public string item_id {
		get { return this.m_item_id; }
	}
	//. @brief ガチャレート 
	private int m_enc_rate;
	private int dec_rate {
		get {
			return ~(1534242786 ^ (this.m_enc_rate));
		}
		set {
			this.m_enc_rate = 1534242786 ^ ~(value);
		}
	}
	private int m_rate {
		get {
			{
				return this.dec_rate;
			}
		}
		set {
			this.dec_rate = value;
		}
	}

	public int rate {
		get { return this.m_rate; }
	}
	//. @brief 1:有効0:無効 
	private int m_enc_is_valid = -2;
	/// <summary>
	/// This field is only complemented, so is_valid 0 is stored as -1 and 1 is stored as -2.
	/// </summary>
	private int dec_is_valid {
		get {
			return ~(this.m_enc_is_valid);
		}
		set {
			this.m_enc_is_valid = ~(value);
		}
	}
	private int m_is_valid {
		get {
			{
				return this.dec_is_valid;
			}
		}
		set {
			this.dec_is_valid = value;
		}
	}

	public int is_valid {
		get { return this.m_is_valid; }
	}

	//. データを初期化する 
	public override bool initialize (Dictionary<object,object> i_Data)
	{
		// A null row returns false before anything is written.
		if (i_Data == null) {
			return false;
		}
		int _tmp_intValue;
		// Each key is parsed into a temporary seeded with the current decoded value and re-encoded
		// only after _parse succeeds. A failure therefore stops the method with earlier fields
		// updated and later ones untouched.
		_tmp_intValue = dec_gacha_item_id;
		if (!this._parse (ref _tmp_intValue, i_Data, "gacha_item_id")) {
			return false;
		}
		dec_gacha_item_id = _tmp_intValue;
		string _tmp_strValue;
		_tmp_strValue = dec_gacha_detail_id;
		// String keys pass true as the final argument to _parse, while integer keys use an
		// overload without it.
		if (!this._parse (ref _tmp_strValue, i_Data, "gacha_detail_id", true)) {
			return false;
		}
		dec_gacha_detail_id = _tmp_strValue;
		int _tmp_intValue1;
		_tmp_intValue1 = dec_rarity;
		if (!this._parse (ref _tmp_intValue1, i_Data, "rarity")) {
			return false;
		}
		dec_rarity = _tmp_intValue1;
		string _tmp_strValue1;
		_tmp_strValue1 = dec_item_id;
		if (!this._parse (ref _tmp_strValue1, i_Data, "item_id", true)) {
			return false;
		}
		dec_item_id = _tmp_strValue1;
		int _tmp_intValue2;
		_tmp_intValue2 = dec_rate;
		if (!this._parse (ref _tmp_intValue2, i_Data, "rate")) {
			return false;
		}
		dec_rate = _tmp_intValue2;
		int _tmp_intValue3;
		_tmp_intValue3 = dec_is_valid;
		if (!this._parse (ref _tmp_intValue3, i_Data, "is_valid")) {
			return false;
		}
		dec_is_valid = _tmp_intValue3;
		return true;
	}
        public string getCombinationData()
		{
			System.Text.StringBuilder builder = new System.Text.StringBuilder ();
			// Integers print in decimal and null strings print as nothing, so 7, "D1", 3, null,
			// 100 and 1 give "7,D1,3,,100,1;".
			return builder.Append (dec_gacha_item_id + "," + dec_gacha_detail_id + "," + dec_rarity + "," + dec_item_id + "," + dec_rate + "," + dec_is_valid + ";").ToString ();
		}
 
}
