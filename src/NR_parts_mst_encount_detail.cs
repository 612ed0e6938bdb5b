/*
 * Holds one row of an encounter table, filled from a dictionary by initialize through the base
 * class's _parse. Each value is kept encoded in its backing field: strings as Base64 of their
 * UTF-8 bytes, ints bit-inverted or XORed with a constant. Every public getter goes through a
 * decoding property, so callers only see plain values. GetEnemyNum and GetEnemyMaxNum turn the
 * enemy_num_range text into an enemy count.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// エンカウントのテーブル
/// </summary>
[Serializable]
public class NR_parts_mst_encount_detail : NR_Base_parts
{
	private string _encount_detail_id_raw;
	private string _encount_id_raw;
	private int _rate_raw;
	private string _enemy_id_raw;
	private string _enemy_num_range_raw;
	private string _encount_pattern_id_raw;
	/// <summary>
	/// The raw int fields hold encoded values, so -1 here means limit_count reads ~(-1) = 0 until
	/// initialize sets it; the same holds for _enemy_lv_min_raw.
	/// </summary>
	private int _limit_count_raw = -1;
	private int _enemy_lv_min_raw = -1;
	/// <summary>
	/// This field is read back through both an XOR and a NOT, so the raw start value is not the
	/// level itself; use _enemy_lv_max_INVERT to read or write it.
	/// </summary>
	private int _enemy_lv_max_raw = -1887388780;

	/// <summary>
	/// Turns a stored Base64 string back into text by decoding its UTF-8 bytes; null passes through
	/// as null, and FromBase64String throws FormatException on text that is not valid Base64.
	/// </summary>
	private static string _decodeBase64(string i_Value)
	{
		return i_Value != null ? System.Text.Encoding.UTF8.GetString(System.Convert.FromBase64String(i_Value)) : null;
	}

	/// <summary>
	/// Inverse of _decodeBase64, so a value written through a setter reads back unchanged, e.g.
	/// "ab" is kept as "YWI=" and decoded to "ab".
	/// </summary>
	private static string _encodeBase64(string i_Value)
	{
		return i_Value != null ? System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(i_Value)) : null;
	}

	private string _encount_detail_id_Base64 { get { return _decodeBase64(this._encount_detail_id_raw); } set { this._encount_detail_id_raw = _encodeBase64(value); } }
	private string _encount_id_Base64 { get { return _decodeBase64(this._encount_id_raw); } set { this._encount_id_raw = _encodeBase64(value); } }
	/// <summary>
	/// XOR with the same constant in both directions undoes itself, so setting rate to 30 then
	/// reading it returns 30 while _rate_raw holds the XORed bits.
	/// </summary>
	private int _rate_Base { get { return 675673405 ^ this._rate_raw; } set { this._rate_raw = 675673405 ^ value; } }
	private int _limit_count_INVERT { get { return ~this._limit_count_raw; } set { this._limit_count_raw = ~value; } }
	private string _enemy_id_Base64 { get { return _decodeBase64(this._enemy_id_raw); } set { this._enemy_id_raw = _encodeBase64(value); } }
	private string _enemy_num_range_Base64 { get { return _decodeBase64(this._enemy_num_range_raw); } set { this._enemy_num_range_raw = _encodeBase64(value); } }
	private int _enemy_lv_min_INVERT { get { return ~this._enemy_lv_min_raw; } set { this._enemy_lv_min_raw = ~value; } }
	/// <summary>
	/// The setter stores constant ^ ~value and the getter computes ~(constant ^ raw); the two XORs
	/// cancel, leaving ~~value, so the value written is the value read.
	/// </summary>
	private int _enemy_lv_max_INVERT { get { return ~(1887388779 ^ this._enemy_lv_max_raw); } set { this._enemy_lv_max_raw = 1887388779 ^ ~value; } }
	private string _encount_pattern_id_Base64 { get { return _decodeBase64(this._encount_pattern_id_raw); } set { this._encount_pattern_id_raw = _encodeBase64(value); } }

	// 固定値
	private string m_encount_detail_id { get { return this._encount_detail_id_Base64; } set { this._encount_detail_id_Base64 = value; } }
	/// <summary> エンカウント詳細ID </summary>
	public string encount_detail_id	{get{return this._encount_detail_id_Base64;}}
	private string m_encount_id { get { return this._encount_id_Base64; } set { this._encount_id_Base64 = value; } }
	/// <summary> エンカウントグループのID </summary>
	public string encount_id { get { return this._encount_id_Base64; } }
	// 変数値
	private int m_rate { get { return this._rate_Base; } set { this._rate_Base = value; } }
	/// <summary> 出現率 </summary>
	public int rate { get { return this._rate_Base; } }
	private int m_limit_count { get { return this._limit_count_INVERT; } set { this._limit_count_INVERT = value; } }
	/// <summary> 制限回数 </summary>
	public int limit_count { get { return this._limit_count_INVERT; } }
	private string m_enemy_id { get { return this._enemy_id_Base64; } set { this._enemy_id_Base64 = value; } }
	/// <summary> エンカウントの敵ID </summary>
	public string enemy_id { get{ return this._enemy_id_Base64; } }
	private string m_enemy_num_range { get { return this._enemy_num_range_Base64; } set { this._enemy_num_range_Base64 = value; } }
	/// <summary> エンカウントの敵の数 </summary>
	public string enemy_num_range { get { return this._enemy_num_range_Base64; } }
	private int m_enemy_lv_min { get { return this._enemy_lv_min_INVERT; } set { this._enemy_lv_min_INVERT = value; } }
	/// <summary> 敵のレベル最小値 </summary>
	public int enemy_lv_min{ get{ return this._enemy_lv_min_INVERT; }}
	private int m_enemy_lv_max { get { return this._enemy_lv_max_INVERT; } set { this._enemy_lv_max_INVERT = value; } }
	/// <summary> 敵のレベル最大値 </summary>
	public int enemy_lv_max{ get{ return this._enemy_lv_max_INVERT; }}
	private string m_encount_pattern_id { get { return this._encount_pattern_id_Base64; } set { this._encount_pattern_id_Base64 = value; } }
	/// <summary> エンカウント発生パターンのID </summary>
	public string encount_pattern_id{ get{ return this._encount_pattern_id_Base64; } }

	/// <summary>
	/// 初期化
	/// </summary>
	public override bool initialize(Dictionary<object, object> i_Data)
	{
		// A null dictionary fails before any field changes.
		if (null == i_Data) {	return false; }

		// Each field is read through its decoding property, handed to _parse by ref, and written
		// back through the encoding setter, so the raw field stays encoded. If any _parse call
		// fails the method returns false at once, and fields handled before it keep their new
		// values.
		string ret1 = this._encount_detail_id_Base64;
		if (!this._parse(ref ret1, i_Data, "encount_detail_id", true)) {	return false; }
		this._encount_detail_id_Base64 = ret1;

		string ret2 = this._encount_id_Base64;
		if (!this._parse(ref ret2, i_Data, "encount_id", true)) {	return false; }
		this._encount_id_Base64 = ret2;

		int ret3 = this._rate_Base;
		if (!this._parse(ref ret3, i_Data, "rate")) {	return false; }
		this._rate_Base = ret3;

		int ret4 = this._limit_count_INVERT;
		if (!this._parse(ref ret4, i_Data, "limit_count")) {	return false; }
		this._limit_count_INVERT = ret4;

		string ret5 = this._enemy_id_Base64;
		if (!this._parse(ref ret5, i_Data, "enemy_id", true)) {	return false; }
		this._enemy_id_Base64 = ret5;

		string ret6 = this._enemy_num_range_Base64;
		if (!this._parse(ref ret6, i_Data, "enemy_num_range", true)) {	return false; }
		this._enemy_num_range_Base64 = ret6;

		int ret8 = this._enemy_lv_min_INVERT;
		if (!this._parse(ref ret8, i_Data, "enemy_lv_min")) { return false; }
		this._enemy_lv_min_INVERT = ret8;

		int ret9 = this._enemy_lv_max_INVERT;
		if (!this._parse(ref ret9, i_Data, "enemy_lv_max")) {	return false; }
		this._enemy_lv_max_INVERT = ret9;

		string ret10 = this._encount_pattern_id_Base64;
		if (!this._parse(ref ret10, i_Data, "encount_pattern_id", true)) {	return false; }
		this._encount_pattern_id_Base64 = ret10;

		return true;
	}

	/// <summary>
	/// どうでもいいデータになってしまった
	/// </summary>
	public string getCombinationData()
	{
		// Joins the nine decoded values with commas and ends with a semicolon, e.g.
		// "d1,e1,30,0,en1,2-4,1,5,p1;"; a null string field adds nothing between its commas.
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		return sb.Append(this._encount_detail_id_Base64 + "," + this._encount_id_Base64 + "," + this._rate_Base + "," + this._limit_count_INVERT + "," +
			this._enemy_id_Base64 + "," + this._enemy_num_range_Base64 + "," + this._enemy_lv_min_INVERT + "," + this._enemy_lv_max_INVERT + "," +
			this._encount_pattern_id_Base64 + ";").ToString();
	}

	public int GetEnemyNum() {
		int ret = 0;
		
		// enemy_num_range is either one number such as "3" or a span written with a hyphen such as
		// "2-5".
		string[] splitEneNum = enemy_num_range.Split (new char[] { '-'});
		if (splitEneNum.Length <= 0) {
			return 1;
		}
		// With a hyphen only the first two parts are used, and both go through int.Parse, which
		// throws FormatException on non-numeric text.
		if (splitEneNum.Length > 1) {
			int max = int.Parse(splitEneNum[0]);
			int min = int.Parse(splitEneNum[1]);
			// The int overload of UnityEngine.Random.Range includes its first argument and
			// excludes its second, so passing one past the upper bound makes "2-5" yield 2, 3, 4 or 5.
			ret = UnityEngine.Random.Range (max, min + 1);
			return ret;
		}
		// A single part is the fixed count, e.g. "3" returns 3.
		ret = int.Parse(splitEneNum[0]);
		return ret;
	}

	public int GetEnemyMaxNum() {

		string[] splitEneNum = enemy_num_range.Split (new char[] { '-'});
		if (splitEneNum.Length <= 0) {
			return 1;
		}

		int max = 0;
		// Takes the last hyphen-separated part as the maximum, e.g. "2-5" gives 5 and "3" gives 3;
		// text that does not parse as an int returns 1 instead of throwing.
		if (int.TryParse (splitEneNum[splitEneNum.Length-1], out max)) {
			return max;
		}
		return 1;
	}

	/// <summary>
	/// Pattern ID in lower case, or a fixed default pattern string when encount_pattern_id is null.
	/// </summary>
	public string encount_pattern{
		get{ return (m_encount_pattern_id == null) ? "1sgr_1mgr_1ssk_1lsk" : m_encount_pattern_id.ToLower(); }}
}
