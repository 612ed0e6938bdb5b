/*
 * Holds one gacha price record read from a dictionary row: four string IDs, a type, a draw count,
 * a price, a first-free flag, a balloon message and a balloon colour. Strings are stored as Base64
 * of their UTF-8 bytes. Integers are stored either XORed with a fixed per-field constant or
 * complemented and then XORed, and only the dec_ getters return the real value. initialize fills
 * all ten fields in a fixed key order, and getCombinationData emits them in that same order as one
 * line.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class NR_parts_mst_gacha_price : NR_Base_parts
{

	//. @brief ガチャ料金ID 
	private string m_enc_gacha_price_id;
	private string dec_gacha_price_id {
		get {
			return this.m_enc_gacha_price_id != null ? System.Text.Encoding.UTF8.GetString (System.Convert.FromBase64String (this.m_enc_gacha_price_id)) : null;
		}
		set {
			string tmp;
			tmp = value;
			this.m_enc_gacha_price_id = tmp != null ? System.Convert.ToBase64String (System.Text.Encoding.UTF8.GetBytes (tmp)) : null;
		}
	}
	private string m_gacha_price_id {
		get {
			{
				return this.dec_gacha_price_id;
			}
		}
		set {
			this.dec_gacha_price_id = value;
		}
	}

	/// <summary>
	/// The public getters are read-only, so only initialize changes these values, by writing
	/// through the dec_ setters.
	/// </summary>
	public string gacha_price_id {
		get { return this.m_gacha_price_id; }
	}
	//. @brief ガチャグループID 
	private string m_enc_gacha_group_id;
	private string dec_gacha_group_id {
		get {
			return this.m_enc_gacha_group_id != null ? System.Text.Encoding.UTF8.GetString (System.Convert.FromBase64String (this.m_enc_gacha_group_id)) : null;
		}
		set {
			string tmp;
			tmp = value;
			this.m_enc_gacha_group_id = tmp != null ? System.Convert.ToBase64String (System.Text.Encoding.UTF8.GetBytes (tmp)) : null;
		}
	}
	private string m_gacha_group_id {
		get {
			{
				return this.dec_gacha_group_id;
			}
		}
		set {
			this.dec_gacha_group_id = value;
		}
	}

	public string gacha_group_id {
		get { return this.m_gacha_group_id; }
	}
	//. @brief ガチャID 
	private string m_enc_gacha_id;
	private string dec_gacha_id {
		get {
			return this.m_enc_gacha_id != null ? System.Text.Encoding.UTF8.GetString (System.Convert.FromBase64String (this.m_enc_gacha_id)) : null;
		}
		set {
			string tmp;
			tmp = value;
			this.m_enc_gacha_id = tmp != null ? System.Convert.ToBase64String (System.Text.Encoding.UTF8.GetBytes (tmp)) : null;
		}
	}
	private string m_gacha_id {
		get {
			{
				return this.dec_gacha_id;
			}
		}
		set {
			this.dec_gacha_id = value;
		}
	}

	public string gacha_id {
		get { return this.m_gacha_id; }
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
	//. @brief 種別 
	private int m_enc_type;
	/// <summary>
	/// The type is stored as 1052018653 ^ ~value and read back with ~(1052018653 ^ stored), which
	/// recovers the value for any int.
	/// </summary>
	private int dec_type {
		get {
			return ~(1052018653 ^ (this.m_enc_type));
		}
		set {
			this.m_enc_type = 1052018653 ^ ~(value);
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
	//. @brief ドロー回数：ドロー回数 
	private int m_enc_draw_num = -1243734593;
	/// <summary>
	/// The stored field starts from an initializer value instead of 0. Whatever that decodes to is
	/// the starting value initialize passes to _parse for draw_num.
	/// </summary>
	private int dec_draw_num {
		get {
			return ~(1243734593 ^ (this.m_enc_draw_num));
		}
		set {
			this.m_enc_draw_num = 1243734593 ^ ~(value);
		}
	}
	private int m_draw_num {
		get {
			{
				return this.dec_draw_num;
			}
		}
		set {
			this.dec_draw_num = value;
		}
	}

	public int draw_num {
		get { return this.m_draw_num; }
	}
	//. @brief 金額備考：金額 
	private int m_enc_price;
	/// <summary>
	/// This is a plain XOR without a complement: applying -802836464 ^ twice restores the price, so
	/// a stored 0 reads as the constant itself.
	/// </summary>
	private int dec_price {
		get {
			return -802836464 ^ (this.m_enc_price);
		}
		set {
			this.m_enc_price = -802836464 ^ (value);
		}
	}
	private int m_price {
		get {
			{
				return this.dec_price;
			}
		}
		set {
			this.dec_price = value;
		}
	}

	public int price {
		get { return this.m_price; }
	}
	//. @brief 初回無料備考：初回無料フラグ 
	private int m_enc_is_first_free = -2073622501;
	/// <summary>
	/// The stored field is initialized to the same constant used here, so a new instance reads
	/// is_first_free as 0, because a number XORed with itself is 0.
	/// </summary>
	private int dec_is_first_free {
		get {
			return -2073622501 ^ (this.m_enc_is_first_free);
		}
		set {
			this.m_enc_is_first_free = -2073622501 ^ (value);
		}
	}
	private int m_is_first_free {
		get {
			{
				return this.dec_is_first_free;
			}
		}
		set {
			this.dec_is_first_free = value;
		}
	}

	public int is_first_free {
		get { return this.m_is_first_free; }
	}
	//. @brief 吹き出しメッセージ：初回無料に表示されるメッセージ 
	private string m_enc_balloon_message;
	/// <summary>
	/// Base64 over UTF-8 lets any text, including non-ASCII message text, round-trip exactly; null
	/// stays null.
	/// </summary>
	private string dec_balloon_message {
		get {
			return this.m_enc_balloon_message != null ? System.Text.Encoding.UTF8.GetString (System.Convert.FromBase64String (this.m_enc_balloon_message)) : null;
		}
		set {
			string tmp;
			tmp = value;
			this.m_enc_balloon_message = tmp != null ? System.Convert.ToBase64String (System.Text.Encoding.UTF8.GetBytes (tmp)) : null;
		}
	}
	private string m_balloon_message {
		get {
			{
				return this.dec_balloon_message;
			}
		}
		set {
			this.dec_balloon_message = value;
		}
	}

	public string balloon_message {
		get { return this.m_balloon_message; }
	}
	//. @brief 吹き出し色番号：初回無料に表示される吹き出し色番号 
	private int m_enc_balloon_color = -1129690565;
	/// <summary>
	/// The initializer -1129690565 equals ~1129690564, so the getter computes ~(1129690564 ^
	/// ~1129690564) = ~(-1) = 0. A new instance therefore reads balloon_color as 0.
	/// </summary>
	private int dec_balloon_color {
		get {
			return ~(1129690564 ^ (this.m_enc_balloon_color));
		}
		set {
			this.m_enc_balloon_color = 1129690564 ^ ~(value);
		}
	}
	private int m_balloon_color {
		get {
			{
				return this.dec_balloon_color;
			}
		}
		set {
			this.dec_balloon_color = value;
		}
	}

	public int balloon_color {
		get { return this.m_balloon_color; }
	}

	//. データを初期化する 
	public override bool initialize (Dictionary<object,object> i_Data)
	{
		// A null row returns false with no field changed.
		if (i_Data == null) {
			return false;
		}
		string _tmp_strValue;
		// Every key follows the same steps: seed a temporary with the current decoded value, let
		// _parse update it by ref, return false on failure, and otherwise write it back through
		// the dec_ setter. A failure part way through leaves earlier fields updated and later ones
		// as they were.
		_tmp_strValue = dec_gacha_price_id;
		if (!this._parse (ref _tmp_strValue, i_Data, "gacha_price_id", true)) {
			return false;
		}
		dec_gacha_price_id = _tmp_strValue;
		string _tmp_strValue1;
		_tmp_strValue1 = dec_gacha_group_id;
		if (!this._parse (ref _tmp_strValue1, i_Data, "gacha_group_id", true)) {
			return false;
		}
		dec_gacha_group_id = _tmp_strValue1;
		string _tmp_strValue2;
		_tmp_strValue2 = dec_gacha_id;
		if (!this._parse (ref _tmp_strValue2, i_Data, "gacha_id", true)) {
			return false;
		}
		dec_gacha_id = _tmp_strValue2;
		string _tmp_strValue3;
		_tmp_strValue3 = dec_gacha_detail_id;
		if (!this._parse (ref _tmp_strValue3, i_Data, "gacha_detail_id", true)) {
			return false;
		}
		dec_gacha_detail_id = _tmp_strValue3;
		int _tmp_intValue;
		_tmp_intValue = dec_type;
		if (!this._parse (ref _tmp_intValue, i_Data, "type")) {
			return false;
		}
		dec_type = _tmp_intValue;
		int _tmp_intValue1;
		_tmp_intValue1 = dec_draw_num;
		if (!this._parse (ref _tmp_intValue1, i_Data, "draw_num")) {
			return false;
		}
		dec_draw_num = _tmp_intValue1;
		int _tmp_intValue2;
		_tmp_intValue2 = dec_price;
		if (!this._parse (ref _tmp_intValue2, i_Data, "price")) {
			return false;
		}
		dec_price = _tmp_intValue2;
		int _tmp_intValue3;
		_tmp_intValue3 = dec_is_first_free;
		if (!this._parse (ref _tmp_intValue3, i_Data, "is_first_free")) {
			return false;
		}
		dec_is_first_free = _tmp_intValue3;
		string _tmp_strValue4;
		_tmp_strValue4 = dec_balloon_message;
		// balloon_message is the only string key here that passes false as the last argument; the
		// four ID keys pass true.
		if (!this._parse (ref _tmp_strValue4, i_Data, "balloon_message", false)) {
			return false;
		}
		dec_balloon_message = _tmp_strValue4;
		int _tmp_intValue4;
		_tmp_intValue4 = dec_balloon_color;
		if (!this._parse (ref _tmp_intValue4, i_Data, "balloon_color")) {
			return false;
		}
		dec_balloon_color = _tmp_intValue4;
		return true;
	}
        public string getCombinationData()
		{
			System.Text.StringBuilder builder = new System.Text.StringBuilder ();
			// Fields are joined in declaration order with commas and end with a semicolon, and a
			// null message leaves an empty slot. For example, "P1", "G1", "A1", "D1", 1, 10, 300,
			// 0, null and 0 give "P1,G1,A1,D1,1,10,300,0,,0;".
			return builder.Append (dec_gacha_price_id + "," + dec_gacha_group_id + "," + dec_gacha_id + "," + dec_gacha_detail_id + "," + dec_type + "," + dec_draw_num + "," + dec_price + "," + dec_is_first_free + "," + dec_balloon_message + "," + dec_balloon_color + ";").ToString ();
		}
 
}
